// Stand-in for Ultimus.Interfaces.UltimusRules.RulesManager and RuleVariable of the Ultimus BPM client libraries,
// which can't be had. The next stage comes from the stand-in's own table Data/Rules.xml (process, step, DECISION).
using System;
using System.Collections.Generic;
using System.Linq;
using Ultimus.StandIn;

namespace Ultimus.Interfaces.UltimusRules
{
    public class RuleVariable
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class RulesManager
    {
        /// <summary>
        /// The stage that follows <paramref name="step"/> for the value of the DECISION variable: the rule of that
        /// decision, else the step's rule for any decision ("*"), else empty (no rule).
        /// </summary>
        public string ObtenerProximaEtapa(string process, string step, int incident, List<RuleVariable> vars)
        {
            RuleVariable decision = (vars ?? new List<RuleVariable>())
                .FirstOrDefault(v => string.Equals(v.Name, "DECISION", StringComparison.OrdinalIgnoreCase));
            string value = decision == null || decision.Value == null ? "" : decision.Value.Trim();

            var rules = DataFiles.Load("Rules.xml").Elements("rule")
                .Where(r => DataFiles.Same((string)r.Attribute("process"), process) && DataFiles.Same((string)r.Attribute("step"), step))
                .ToList();
            var rule = rules.FirstOrDefault(r => (string)r.Attribute("decision") == value)
                ?? rules.FirstOrDefault(r => (string)r.Attribute("decision") == "*");
            return rule == null ? string.Empty : (string)rule.Attribute("next");
        }
    }
}
