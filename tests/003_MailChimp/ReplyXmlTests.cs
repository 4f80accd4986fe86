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
            const string xml = "<MCAPI type=\"array\"><success type=\"integer\">1</success><errors/>"
                + "<data type=\"array\"><struct key=\"0\" type=\"array\"><struct key=\"0\" type=\"array\">"
                + "<action>open</action><timestamp>2013-01-16 15:30:20</timestamp><url/><type/>"
                + "<campaign_id>c1</campaign_id></struct></struct></data></MCAPI>";
            var reader = XmlReader.Create(new StringReader(xml));

            var activity = global::MailChimp.Types.Common.deserializeXml<List.MemberActivity>(reader);

            Assert.Equal(1, activity.Success.Value);
            Assert.False(activity.Errors.HasValue);
            var action = activity.Data[0][0];
            Assert.Equal(List.MemberActionType.Open, action.Action);
            Assert.Equal(new System.DateTime(2013, 1, 16, 15, 30, 20), action.Timestamp.Value);
            Assert.Equal("c1", action.CampaignId);
            Assert.True(reader.EOF);
        }
    }
}
