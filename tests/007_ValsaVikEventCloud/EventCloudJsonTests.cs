/*
 * Checks the JSON that EventCloud types send and read. TrackedData's copy writes the sharing
 * service in lowercase, leaves out empty or unset fields and sends opt_in false when it is not
 * set. Survey kinds read from radio, checkbox and text map to enum values that several names
 * share, and serialize back to those wire names.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValsaVik.EventCloud;
using Xunit;

namespace ValsaVik.Tests
{
    public class EventCloudJsonTests
    {
        [Fact]
        public void TrackedDataSendsTheServiceLowercasedAndLeavesBlankFieldsOut()
        {
            var data = new TrackedData { EventId = 7, SharingType = SharingType.Instagram, FileName = "a.jpg", FileEventCloudId = 9, Email = "guest@example.org", FirstName = "" };

            var json = data.Copy().GetJObject();

            Assert.Equal("instagram", (string)json["service"]);
            Assert.Equal("guest@example.org", (string)json["email"]);
            Assert.Equal(9, (int)json["id"]);
            Assert.False((bool)json["opt_in"]);
            Assert.Null(json["first_name"]);
            Assert.Null(json["birth_date"]);
        }

        [Fact]
        public void SurveyKindsReadUnderEveryNameTheCallersUseAndGoOutUnderTheirWireNames()
        {
            var survey = JsonConvert.DeserializeObject<Survey>(
                "{\"show_on\":\"after_sharing\",\"questions\":[{\"kind\":\"radio\"},{\"kind\":\"checkbox\"},{\"kind\":\"text\"}]}");

            Assert.Equal(SuveyShowOn.AfterSharing, survey.ShowOn);
            // SingleChoice and Select1 both equal the value read from radio, and MultipleChoice
            // and SelectMany both equal the value read from checkbox, so each pair shares one
            // value.
            Assert.True(survey.Questions[0].Kind == SurveyQuestonType.SingleChoice && survey.Questions[0].Kind == SurveyQuestonType.Select1);
            Assert.True(survey.Questions[1].Kind == SurveyQuestonType.MultipleChoice && survey.Questions[1].Kind == SurveyQuestonType.SelectMany);
            Assert.Equal(SurveyQuestonType.Text, survey.Questions[2].Kind);

            // Choice is set here, yet it still goes out as radio.
            survey.Questions[0].Kind = SurveyQuestonType.Choice;
            var sent = JObject.FromObject(survey);

            Assert.Equal("after_sharing", (string)sent["show_on"]);
            Assert.Equal(new[] { "radio", "checkbox", "text" }, sent["questions"].Select(q => (string)q["kind"]));
        }
    }
}
