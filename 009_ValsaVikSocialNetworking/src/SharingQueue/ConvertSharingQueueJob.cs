/*
 * Queues a conversion of the job's files, chosen by Command with an optional CommandParam string,
 * and stores both in a Convert element ahead of the shared job fields.
 */
using ValsaVik.Common.Helpers;
using System;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class ConvertSharingQueueJob : AbstractSharingQueueJob
	{
		public string CommandParam { get; set; } = String.Empty;

		public ConvertSharingQueueJob() : base("Convert") { }


		public enum Commands
		{
			ResizeGif = 1,
			ConvertGifToMp4 = 2
		};


		public Commands Command { get; set; }

		/// <summary>
		/// A Command left at its default of 0 is not a named member, so it is written as "0";
		/// Enum.Parse accepts that numeric text and restores 0. A null CommandParam is written as
		/// empty text.
		/// </summary>
		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("Convert");

			xmlElement.AppendChild("Command", Command.ToString());
			xmlElement.AppendChild("CommandParam", this.CommandParam ?? "");

			this.GetSettings(xmlElement);

			return xmlElement;
		}


		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);

			// Parsing is case-sensitive here, unlike Mode in the base class.
			Command = (Commands)Enum.Parse(typeof(Commands), xmlElement["Command"].InnerText);
			CommandParam = xmlElement["CommandParam"].InnerText;
		}
	}
}
