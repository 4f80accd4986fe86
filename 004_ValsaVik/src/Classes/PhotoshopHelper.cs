using System;
using System.Diagnostics;
using System.IO;
using Photoshop;
using ValsaVik.Common.Logging;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Runs each new photo through Photoshop before it is processed further: either an action of
    /// an action set (through Photoshop's automation interface) or a droplet. Settings are kept in
    /// the registry; SaveSettings stores them.
    /// </summary>
    public class PhotoshopHelper
    {
        public enum PsMode
        {
            Action = 0,
            Droplet = 1
        }

        private const string EnabledKey = "PsEnabled";
        private const string ActionKey = "PsAction";
        private const string SetKey = "PsSet";
        private const string DropletPathKey = "PsDropletPath";
        private const string ModeKey = "PsMode";

        /// <summary>
        /// How long a droplet may run on one photo.
        /// </summary>
        private static readonly TimeSpan DropletTimeout = TimeSpan.FromMinutes(2);

        private static PhotoshopHelper instance;
        private readonly object syncRoot = new object();

        private bool enabled;
        private string action;
        private string set;
        private string dropletPath;
        private PsMode mode;

        private PhotoshopHelper()
        {
            enabled = RegistryHelper.GetFromRegistryBool(EnabledKey, false);
            action = RegistryHelper.GetFromRegistry(ActionKey, string.Empty);
            set = RegistryHelper.GetFromRegistry(SetKey, string.Empty);
            dropletPath = RegistryHelper.GetFromRegistry(DropletPathKey, string.Empty);
            mode = (PsMode)RegistryHelper.GetFromRegistryInt(ModeKey, (int)PsMode.Action);
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static PhotoshopHelper Instance
        {
            get
            {
                if (instance == null)
                    instance = new PhotoshopHelper();

                return instance;
            }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// The name of the action to play in Action mode.
        /// </summary>
        public string Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// The action set that holds Action.
        /// </summary>
        public string Set
        {
            get { return set; }
            set { set = value; }
        }

        public string DropletPath
        {
            get { return dropletPath; }
            set { dropletPath = value; }
        }

        public PsMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public void SaveSettings()
        {
            RegistryHelper.SaveToRegistry(EnabledKey, Enabled);
            RegistryHelper.SaveToRegistry(ActionKey, Action);
            RegistryHelper.SaveToRegistry(SetKey, Set);
            RegistryHelper.SaveToRegistry(DropletPathKey, DropletPath);
            RegistryHelper.SaveToRegistry(ModeKey, (int)Mode);
        }

        /// <summary>
        /// Writes the processed copy of sourcePath to destinationPath. Throws when Photoshop or the
        /// droplet is missing or fails, so callers fall back to the unprocessed photo.
        /// </summary>
        public void DoAction(string sourcePath, string destinationPath)
        {
            // Photoshop handles one document at a time.
            lock (syncRoot)
            {
                if (Mode == PsMode.Action)
                    PlayAction(sourcePath, destinationPath);
                else
                    RunDroplet(sourcePath, destinationPath);
            }
        }

        private void PlayAction(string sourcePath, string destinationPath)
        {
            if (string.IsNullOrEmpty(Action) || string.IsNullOrEmpty(Set))
                throw new InvalidOperationException("No Photoshop action is set.");

            dynamic application = ComObjects.Create("Photoshop.Application");
            if (application == null)
                throw new InvalidOperationException("Photoshop is not installed.");

            application.DisplayDialogs = (int)PsDialogModes.psDisplayNoDialogs;
            dynamic document = application.Open(sourcePath);
            try
            {
                application.DoAction(Action, Set);

                dynamic options = ComObjects.Create("Photoshop.JPEGSaveOptions");
                options.Quality = 12;
                options.FormatOptions = (int)PsFormatOptionsType.psStandardBaseline;
                document.SaveAs(destinationPath, options, true, (int)PsExtensionType.psLowercase);
            }
            finally
            {
                document.Close((int)PsSaveOptions.psDoNotSaveChanges);
            }
        }

        /// <summary>
        /// A droplet works on the files it is given in place, so it runs on a copy at
        /// destinationPath.
        /// </summary>
        private void RunDroplet(string sourcePath, string destinationPath)
        {
            if (string.IsNullOrEmpty(DropletPath) || !File.Exists(DropletPath))
                throw new FileNotFoundException("The Photoshop droplet does not exist.", DropletPath);

            File.Copy(sourcePath, destinationPath, true);

            using (var process = Process.Start(new ProcessStartInfo(DropletPath, "\"" + destinationPath + "\"") { UseShellExecute = false }))
            {
                if (!process.WaitForExit((int)DropletTimeout.TotalMilliseconds))
                {
                    process.Kill();
                    throw new TimeoutException("The Photoshop droplet did not finish in time.");
                }
            }

            Logger.Info("PhotoshopHelper: Droplet processed {0}", destinationPath);
        }
    }
}
