/*
 * Feeds hand-written MCAPI reply XML to Common.deserializeXml and checks the typed MailChimp
 * results it yields: nested struct arrays, empty elements, typed integers, timestamps, members
 * after a dictionary, and error items.
 */
using System.IO;
using System.Xml;
using MailChimp.Types;
using Xunit;

namespace ValsaVik.Tests
{
    public class ReplyXmlTests
    {
        /// <summary>
        /// A reply lists members in the service's order, not the serializer's, with empty elements
        /// for missing values and nested "struct" lists.
        /// </summary>
        [Fact]
        public void MemberActivityReadsFromReplyXml()
        {
            // The doubled struct nesting makes Data a list of lists, read back as Data[0][0]. The
            // empty url and type elements stand for missing values.
            const string xml = "<MCAPI type=\"array\"><success type=\"integer\">1</success><errors/>"
                + "<data type=\"array\"><struct key=\"0\" type=\"array\"><struct key=\"0\" type=\"array\">"
                + "<action>open</action><timestamp>2013-01-16 15:30:20</timestamp><url/><type/>"
                + "<campaign_id>c1</campaign_id></struct></struct></data></MCAPI>";
            var reader = XmlReader.Create(new StringReader(xml));

            var activity = global::MailChimp.Types.Common.deserializeXml<List.MemberActivity>(reader);

            // Success is marked type="integer" and reads as a nullable number. The empty errors
            // element leaves Errors without a value.
            Assert.Equal(1, activity.Success.Value);
            Assert.False(activity.Errors.HasValue);
            var action = activity.Data[0][0];
            // The lowercase "open" maps to the Open member, and the timestamp text maps to a
            // DateTime.
            Assert.Equal(List.MemberActionType.Open, action.Action);
            Assert.Equal(new System.DateTime(2013, 1, 16, 15, 30, 20), action.Timestamp.Value);
            Assert.Equal("c1", action.CampaignId);
            // The reader is at end of input, so the whole reply up to the closing MCAPI tag was
            // consumed.
            Assert.True(reader.EOF);
        }

        /// <summary>
        /// A per-address dictionary ends at its own end tag, so the members after it are read too,
        /// and a report's error items are read with it.
        /// </summary>
        [Fact]
        public void StatsReportsReadTheMembersAfterADictionaryAndTheErrorItems()
        {
            const string all = "<MCAPI type=\"array\"><data type=\"array\"><guest type=\"array\"><struct key=\"0\" type=\"array\">"
                + "<action>open</action><timestamp>2013-01-16 15:30:20</timestamp><url/><ip/></struct></guest></data>"
                + "<total type=\"integer\">2</total></MCAPI>";
            var stats = global::MailChimp.Types.Common.deserializeXml<Campaign.ReportData.EmailStatsAIMAll>(XmlReader.Create(new StringReader(all)));

            // Total comes after the closing guest and data tags. Reading it as 2 shows the
            // dictionary stopped at its own end tag.
            Assert.Equal(2, stats.Total);
            Assert.Equal(Campaign.ReportData.ActionType.Open, Assert.Single(stats.Data["guest"]).Action);

            const string aim = "<MCAPI type=\"array\"><success type=\"integer\">0</success><error type=\"integer\">1</error><data type=\"array\"/>"
                + "<errors type=\"array\"><struct key=\"0\" type=\"array\"><email>x@example.com</email><error>Unknown</error></struct></errors></MCAPI>";
            var report = global::MailChimp.Types.Common.deserializeXml<Campaign.ReportData.EmailStatsAIM>(XmlReader.Create(new StringReader(aim)));

            // The struct under errors becomes a single ErrorsData item carrying its email.
            Assert.Equal("x@example.com", Assert.Single(report.ErrorsData).Email);
        }
    }
}
