// Stand-in plugin: makes each matched input the browser's own date input.
(function ($) {
    $.fn.c1inputdate = function () {
        return this.attr("type", "date");
    };
})(jQuery);
