namespace XERP
{
    /// <summary>
    /// The signed-in user's session object, kept by pages in Session["G"]. Signing in fills it.
    /// </summary>
    public class GObj
    {
        public string UserID { get; set; }

        /// <summary>
        /// The user's current time as yyyyMMddHHmmss.
        /// </summary>
        public string CurTime { get; set; }
    }
}
