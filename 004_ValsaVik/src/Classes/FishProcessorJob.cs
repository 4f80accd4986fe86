/*
 * Defines a job type, derived from AbstractJob, that carries two lists: file paths and Guest
 * entries. The job only holds this data and has no processing logic of its own.
 */
using System;
using System.Collections.Generic;
using ValsaVik.Common.Logging;
using ValsaVik.Common.Helpers;
using ValsaVik.SocialNetworking;
using ValsaVik.Properties;
using ValsaVik.SocialNetworking.Fish;

namespace ValsaVik.Classes
{
    internal class FishProcessorJob : AbstractJob
    {
        /// <summary>
        /// Both lists start empty. Their setters are private, so callers fill the same list
        /// instances in place and never replace them.
        /// </summary>
        public FishProcessorJob() {
            Files = new List<string>();
            Guests = new List<Guest>();
        }
        public List<string> Files { get; private set; }
        public List<Guest> Guests { get; private set; }

        public override System.Xml.XmlElement GetSettings()
        {
            throw new NotImplementedException();
        }

        public override void ApplySettings(System.Xml.XmlElement xmlElement)
        {
            throw new NotImplementedException();
        }
    }
}
