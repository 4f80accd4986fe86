// Stand-in for the Windows firewall's COM classes (HNetCfg.FwPolicy2, HNetCfg.FWRule), which exist
// only on Windows: where there is no COM, ComObjects creates these by the ProgID as their full
// name. The policy keeps the rules it is given for the life of the process.
using System.Collections;
using System.Collections.Generic;
using NetFwTypeLib;

namespace HNetCfg
{
    public class FwPolicy2 : INetFwPolicy2
    {
        private static readonly FwRules rules = new FwRules();

        public int CurrentProfileTypes
        {
            get { return 1; }
        }

        public INetFwRules Rules
        {
            get { return rules; }
        }
    }

    public class FwRules : INetFwRules
    {
        private readonly List<INetFwRule> rules = new List<INetFwRule>();

        public void Add(INetFwRule rule)
        {
            rules.Add(rule);
        }

        public IEnumerator GetEnumerator()
        {
            return rules.GetEnumerator();
        }
    }

    public class FWRule : INetFwRule
    {
        public string Name { get; set; }
        public int Protocol { get; set; }
        public string LocalPorts { get; set; }
        public bool Enabled { get; set; }
    }
}
