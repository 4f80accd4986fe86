/*
 * Contract for a named image source that validates its configuration, starts, stops and reports
 * stopping through an event.
 */
namespace ValsaVik
{
    using System;

    public interface IImageSource
    {
        string Name { get; }
        bool ValidateConfig();

        void Start();
        void Stop();

        bool IsStopped { get; }

        bool IsEnabled { get; }

        event EventHandler Stopped;

    }
}
