/*
 * jquery.moneymask.js: money inputs. $(selector).moneymask() shows the value with thousands
 * separators and two decimals when the field is left ("1500000" -> "1,500,000.00"), and the plain
 * number while it is edited. $(selector).moneyunmask() gives the plain number (a JavaScript number).
 * Options: { decimals: 2, thousands: ",", point: "." }.
 */
(function ($) {
    if (!$) return;

    var defaults = { decimals: 2, thousands: ",", point: "." };

    function plain(text, o) {
        var s = String(text == null ? "" : text).split(o.thousands).join("");
        if (o.point !== ".") s = s.split(o.point).join(".");
        var n = parseFloat(s.replace(/[^0-9.\-]/g, ""));
        return isNaN(n) ? null : n;
    }

    function format(n, o) {
        var parts = Math.abs(n).toFixed(o.decimals).split(".");
        var whole = parts[0].replace(/\B(?=(\d{3})+(?!\d))/g, o.thousands);
        return (n < 0 ? "-" : "") + whole + (o.decimals > 0 ? o.point + parts[1] : "");
    }

    $.fn.moneymask = function (options) {
        var o = $.extend({}, defaults, options);
        return this.each(function () {
            var $input = $(this);
            $input.data("moneymask", o);
            var show = function () {
                var n = plain($input.val(), o);
                $input.val(n === null ? "" : format(n, o));
            };
            $input.on("focus.moneymask", function () {
                var n = plain($input.val(), o);
                $input.val(n === null ? "" : String(n));
            });
            $input.on("blur.moneymask", show);
            show();
        });
    };

    $.fn.moneyunmask = function () {
        var o = this.data("moneymask") || defaults;
        return plain(this.val(), o);
    };
})(window.jQuery);
