// Shared script of every catalogue page: each view calls Mant.init with its API, columns and fields.
// Lists the rows, adds, edits and activates/deactivates them through the API actions (plain JavaScript).
var Mant = (function () {
    var base = document.documentElement.getAttribute("data-base") || "/";

    function api(path, body) {
        var opt = body === undefined ? {} :
            { method: "POST", headers: { "Content-Type": "application/json" }, body: JSON.stringify(body) };
        return fetch(base + "api/" + path, opt).then(function (r) {
            if (!r.ok) throw new Error(r.status + " " + r.statusText);
            return r.json();
        });
    }

    function get(obj, path) {
        return path.split(".").reduce(function (o, k) { return o == null ? o : o[k]; }, obj);
    }

    function el(tag, attrs, text) {
        var e = document.createElement(tag);
        for (var k in attrs || {}) e.setAttribute(k, attrs[k]);
        if (text != null) e.textContent = text;
        return e;
    }

    function show(v) {
        if (v === true) return "Sí";
        if (v === false) return "No";
        return v == null ? "" : String(v);
    }

    function init(cfg) {
        var root = document.getElementById("mant");
        var inputs = {}, rows = [], editing = null;
        var parents = cfg.parents || [], fields = cfg.fields || [], keys = cfg.key || [];
        var msg = el("p", { "class": "msg", id: "msg" });

        // Current value of a parent or field, as sent to the API.
        function value(f) {
            var i = inputs[f.name];
            if (f.type === "check") return i.checked;
            if (i.value === "") return null;
            return f.type === "number" ? Number(i.value) : i.value;
        }

        function values() {
            var v = {};
            parents.concat(fields).forEach(function (f) { v[f.name] = value(f); });
            return v;
        }

        // The URL with {Name} replaced by the current values; null while one of them is not chosen.
        function fill(url) {
            var v = values(), missing = false;
            var u = url.replace(/\{(\w+)\}/g, function (m, n) { if (v[n] == null) missing = true; return encodeURIComponent(v[n]); });
            return missing ? null : u;
        }

        // (Re)loads a drop-down list from its API list; keeps the chosen value when it is still offered.
        function loadSelect(f) {
            var s = inputs[f.name], keep = s.value, src = f.source, url = fill(src.url);
            return (url == null ? Promise.resolve([]) : api(url)).then(function (items) {
                s.innerHTML = "";
                s.appendChild(el("option", { value: "" }, "--"));
                (items || []).forEach(function (it) {
                    var text = typeof src.text === "function" ? src.text(it) : get(it, src.text);
                    s.appendChild(el("option", { value: String(get(it, src.value)) }, text));
                });
                if (keep) s.value = keep;
            });
        }

        function dependents(name) {
            return parents.concat(fields).filter(function (f) { return f.source && f.source.url.indexOf("{" + name + "}") >= 0; });
        }

        function input(f, box) {
            var i;
            if (f.type === "select") i = el("select", { name: f.name, id: f.name });
            else if (f.type === "check") i = el("input", { type: "checkbox", name: f.name, id: f.name });
            else i = el("input", { type: f.type === "number" ? "number" : "text", step: "any", name: f.name, id: f.name });
            inputs[f.name] = i;
            var l = el("label", { "for": f.name }, f.label || f.name);
            box.appendChild(l); box.appendChild(i);
            i.addEventListener("change", function () {
                var p = Promise.all(dependents(f.name).map(loadSelect));
                if (parents.indexOf(f) >= 0) p.then(function () { return setForm(null); }).then(load);
            });
        }

        function setForm(row) {
            editing = row;
            function v(f) { var x = row ? get(row, f.from || f.name) : null; return x == null ? "" : String(x); }
            fields.forEach(function (f) {
                if (f.type === "check") inputs[f.name].checked = v(f) === "true";
                else if (f.type !== "select") inputs[f.name].value = v(f);
            });
            keys.forEach(function (k) { if (inputs[k]) inputs[k].disabled = !!row; });
            document.getElementById("modo").textContent = row ? "Editar " + keys.map(function (k) { return row[k]; }).join("/") : "Nuevo";
            // Drop-down lists load in order, since a later one may be filtered by an earlier one.
            return fields.filter(function (f) { return f.type === "select"; }).reduce(function (p, f) {
                return p.then(function () { return loadSelect(f); }).then(function () { inputs[f.name].value = v(f); });
            }, Promise.resolve());
        }

        function answer(r) {
            msg.textContent = r;
            msg.className = "msg " + (r === "EXITOSO" ? "ok" : "error");
            return r;
        }

        function body(row) {
            var b = values();
            if (row) keys.forEach(function (k) { b[k] = row[k]; });
            return b;
        }

        function save() {
            var b = body(editing);
            var check = cfg.validate ? api(cfg.api + "/" + cfg.validate, b) : Promise.resolve("EXITOSO");
            return check.then(function (r) {
                if (r !== "EXITOSO") return answer(r + (cfg.validateText ? ": " + cfg.validateText : ""));
                return api(cfg.api + "/" + (editing ? cfg.update : cfg.insert), b).then(answer).then(function (r) {
                    if (r === "EXITOSO") { setForm(null); load(); }
                });
            }).catch(function (e) { answer("ERROR " + e.message); });
        }

        function toggle(row) {
            var b = body(row);
            b.Estado = row.Estado !== true;
            return api(cfg.api + "/" + cfg.toggle, b).then(answer).then(load)
                .catch(function (e) { answer("ERROR " + e.message); });
        }

        var table = el("table", { id: "lista" });

        function load() {
            if (parents.some(function (p) { return value(p) == null; })) { rows = []; draw(); return Promise.resolve(); }
            return api(fill(cfg.api + "/" + cfg.list + (cfg.listQuery || ""))).then(function (items) {
                rows = items || []; draw();
            }).catch(function (e) { answer("ERROR " + e.message); });
        }

        // A column named like a drop-down field shows the text of the option with that value.
        function cell(row, name) {
            var v = get(row, name), i = inputs[name];
            if (i && i.tagName === "SELECT" && v != null) {
                var o = Array.prototype.filter.call(i.options, function (o) { return o.value === String(v); })[0];
                if (o) return o.textContent;
            }
            return show(v);
        }

        function draw() {
            table.innerHTML = "";
            var head = el("tr");
            cfg.columns.forEach(function (c) { head.appendChild(el("th", null, c[1])); });
            head.appendChild(el("th", null, "Estado")); head.appendChild(el("th"));
            table.appendChild(head);
            rows.forEach(function (row) {
                var tr = el("tr");
                cfg.columns.forEach(function (c) { tr.appendChild(el("td", null, cell(row, c[0]))); });
                var activo = row.Estado === true;
                tr.appendChild(el("td", null, activo ? "Activo" : "Inactivo"));
                var td = el("td");
                var be = el("button", { type: "button", "class": "editar" }, "Editar");
                be.onclick = function () { setForm(row); };
                var bt = el("button", { type: "button", "class": "estado" }, activo ? "Desactivar" : "Activar");
                bt.onclick = function () { toggle(row); };
                td.appendChild(be); td.appendChild(bt); tr.appendChild(td);
                table.appendChild(tr);
            });
        }

        if (parents.length) {
            var pbox = el("div", { "class": "padres" });
            parents.forEach(function (p) { var d = el("div"); input(p, d); pbox.appendChild(d); });
            root.appendChild(pbox);
        }
        root.appendChild(table);
        var form = el("form", { id: "forma" });
        form.appendChild(el("h3", { id: "modo" }, "Nuevo"));
        fields.forEach(function (f) { var d = el("div"); input(f, d); form.appendChild(d); });
        var bs = el("button", { type: "submit", id: "guardar" }, "Guardar");
        var bn = el("button", { type: "button", id: "nuevo" }, "Nuevo");
        bn.onclick = function () { setForm(null); };
        form.appendChild(bs); form.appendChild(bn);
        form.onsubmit = function (e) { e.preventDefault(); save(); };
        root.appendChild(form);
        root.appendChild(msg);

        // Parents load in order (a later one may depend on an earlier one), then the form and the list.
        parents.reduce(function (p, f) { return p.then(function () { return loadSelect(f); }); }, Promise.resolve())
            .then(function () { return setForm(null); }).then(load);
    }

    return { init: init, api: api };
})();
