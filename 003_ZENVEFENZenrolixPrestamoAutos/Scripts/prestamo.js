// Shared script of every page of 003: calls the page's API actions and shows what they answer.
//   P.task                 the task values of the page (incident, step, application, quote, client, exchange rate...)
//   P.api(path, body)      GET api/<path>, or POST <body> as JSON; a promise of the parsed answer
//   P.fill(select, list, valueField, textField)   options of a drop-down list
//   P.table(el, rows, columns)   rows as a table; a column is a field name or {field, title}
//   P.read(form) / P.write(form, obj)   a form's named inputs as an object, and back
//   P.run(button, work)    runs work() on click and shows its answer or error in #msg
var P = (function () {
    var html = document.documentElement;
    var base = html.getAttribute("data-base") || "/";
    var task = JSON.parse(html.getAttribute("data-task") || "{}");

    function api(path, body) {
        var opt = body === undefined ? {} :
            { method: "POST", headers: { "Content-Type": "application/json" }, body: JSON.stringify(body) };
        return fetch(base + "api/" + path, opt).then(function (r) {
            return r.text().then(function (t) {
                if (!r.ok) throw new Error(r.status + " " + t);
                return t ? JSON.parse(t) : null;
            });
        });
    }

    function el(id) { return typeof id === "string" ? document.getElementById(id) : id; }

    function fill(select, list, value, text) {
        select = el(select);
        select.innerHTML = "<option value=''></option>";
        (list || []).forEach(function (x) {
            var o = document.createElement("option");
            o.value = x[value]; o.textContent = x[text];
            select.appendChild(o);
        });
    }

    function table(target, rows, columns) {
        target = el(target);
        var cols = columns.map(function (c) { return typeof c === "string" ? { field: c, title: c } : c; });
        var t = document.createElement("table"), head = t.insertRow();
        cols.forEach(function (c) { head.appendChild(document.createElement("th")).textContent = c.title || c.field; });
        (rows || []).forEach(function (r) {
            var tr = t.insertRow();
            cols.forEach(function (c) {
                var v = c.field.split(".").reduce(function (o, k) { return o == null ? o : o[k]; }, r);
                tr.insertCell().textContent = v == null ? "" : typeof v === "object" ? JSON.stringify(v) : v;
            });
        });
        target.innerHTML = "";
        target.appendChild(t);
    }

    function read(form) {
        var o = {};
        Array.prototype.forEach.call(el(form).querySelectorAll("[name]"), function (i) {
            if (i.type === "checkbox") o[i.name] = i.checked;
            else if (i.value === "") o[i.name] = null;
            else o[i.name] = i.type === "number" || i.getAttribute("data-number") != null ? Number(i.value) : i.value;
        });
        return o;
    }

    function write(form, obj) {
        Array.prototype.forEach.call(el(form).querySelectorAll("[name]"), function (i) {
            if (!obj || !(i.name in obj)) return;
            var v = obj[i.name];
            if (i.type === "checkbox") i.checked = !!v;
            else i.value = v == null ? "" : typeof v === "string" && /^\d{4}-\d\d-\d\dT/.test(v) && i.type === "date" ? v.substr(0, 10) : v;
        });
    }

    function say(text, ok) {
        var m = el("msg");
        m.textContent = text;
        m.className = "msg " + (ok ? "ok" : "error");
    }

    function run(button, work) {
        el(button).addEventListener("click", function (e) {
            e.preventDefault();
            say("...", true);
            Promise.resolve().then(work).then(function (r) {
                say(r == null ? "OK" : typeof r === "string" ? r : JSON.stringify(r).substr(0, 400), true);
            }, function (err) { say(err.message, false); });
        });
    }

    return { task: task, api: api, fill: fill, table: table, read: read, write: write, say: say, run: run };
})();
