/*
 * Holds an event's identifier, title and date as plain settable properties.
 */
using System;

namespace ValsaVik.SocialNetworking.CyriVikImageHosting
{
    public class CyriVikImageHostingEvent
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public DateTime Date { get; set; }
    }
}
