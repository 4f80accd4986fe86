/*
 * Checks that survey answers end up in one .xlsx workbook in the event's survey folder. The survey
 * comes either from the active survey stored in the registry or from a survey sent with the
 * answers when none is active. Each test uses a fresh event name, waits for two JobProcessed calls
 * and reads the workbook with EPPlus. Dispose unhooks the handler, empties the stored surveys and
 * active id, reloads the manager and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using OfficeOpenXml;
using ValsaVik.Classes;
using ValsaVik.EventCloud;
using ValsaVik.Surveys;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// A Classic server keeps the answers a kiosk sends for the active survey, stored as the
    /// Surveys tab stores it and loaded by the window, in the event's workbook (SurveyManager to
    /// SurveyDbHelper).
    /// </summary>
    [Collection("ConfigManager")]
    public class SurveyAnswersTests : IDisposable
    {
        /// <summary>
        /// Saved before the constructor replaces it, and put back last in Dispose.
        /// </summary>
        readonly string eventName = ConfigManager.EventName;
        /// <summary>
        /// Each test adds two answer sets, so this is set only after the second JobProcessed call.
        /// </summary>
        readonly CountdownEvent processed = new CountdownEvent(2);

        public SurveyAnswersTests()
        {
            ConfigManager.EventName = "vv survey test " + Guid.NewGuid().ToString("N");
        }

        public void Dispose()
        {
            SurveyManager.Instance.JobProcessed -= Processed;
            RegistryHelper.SaveToRegistry("Surveys", "[]");
            RegistryHelper.SaveToRegistry("SurveyActiveId", -1);
            SurveyManager.Instance.LoadFromRegistry();
            if (Directory.Exists(SurveyManager.EventSurveyLocation))
                Directory.Delete(SurveyManager.EventSurveyLocation, true);
            ConfigManager.EventName = eventName;
        }

        void Processed(SurveyManagerJob job)
        {
            processed.Signal();
        }

        [Fact]
        public void AnswersOfTheStoredActiveSurveyAreAddedToTheEventsWorkbook()
        {
            // Stored as JSON under the registry key that Dispose empties, then marked active by
            // its ID 4712.
            RegistryHelper.SaveToRegistry("Surveys", JsonConvert.SerializeObject(new List<Survey>
            {
                new Survey
                {
                    ID = 4712,
                    Title = "Guests",
                    Questions = new List<SurveyQuestion>
                    {
                        new SurveyQuestion { ID = 1, Kind = SurveyQuestonType.Radio, Description = "Again?", Options = { new SurveyQuestionOption { ID = 7, Value = "Yes" }, new SurveyQuestionOption { ID = 8, Value = "No" } } },
                        new SurveyQuestion { ID = 2, Kind = SurveyQuestonType.Text, Description = "Comments" },
                    }
                }
            }));
            RegistryHelper.SaveToRegistry("SurveyActiveId", 4712);

            using (var classic = new ClassicWindow())
            {
                var manager = SurveyManager.Instance;
                manager.JobProcessed += Processed;
                // The radio answer arrives as option ID 8 and is written as its text No; the
                // second set answers only question 2, so its radio cell stays empty.
                manager.AddSurveyAnswers("{\"id\":4712,\"answers\":[{\"id\":1,\"value\":\"8\"},{\"id\":2,\"value\":\"Great party\"}]}");
                manager.AddSurveyAnswers("{\"id\":4712,\"answers\":[{\"id\":2,\"value\":\"More music\"}]}");
                classic.Wait(() => processed.IsSet);
            }

            var workbook = Assert.Single(Directory.GetFiles(SurveyManager.EventSurveyLocation, "*.xlsx"));
            using (var package = new ExcelPackage(new FileInfo(workbook)))
            {
                // Question texts are numbered by position, so question 1 reads "1. Again?" in row
                // 5 of the Survey sheet.
                Assert.Equal("1. Again?", package.Workbook.Worksheets["Survey"].Cells[5, 2].Value);
                var answers = package.Workbook.Worksheets["Answers"].Cells;
                // Answer rows start at row 5, one per answer set, with its running number (read
                // back as a double) in column 2 and then one column per question.
                Assert.Equal(new object[] { 1d, "No", "Great party" }, new[] { answers[5, 2].Value, answers[5, 3].Value, answers[5, 4].Value });
                Assert.Equal(new object[] { 2d, null, "More music" }, new[] { answers[6, 2].Value, answers[6, 3].Value, answers[6, 4].Value });
            }
        }

        [Fact]
        public void AnswersToTheSurveyAShareCarriesAreWrittenWhenNoSurveyIsActiveAndForASixthOption()
        {
            // Six options make the sixth one, ID 6, the case under test; the Survey sheet labels
            // it F.
            var question = new SurveyQuestion { ID = 1, Kind = SurveyQuestonType.Radio, Description = "Drink?" };
            for (int option = 1; option <= 6; option++)
                question.Options.Add(new SurveyQuestionOption { ID = option, Value = "Drink " + option });
            string survey = JsonConvert.SerializeObject(new Survey { ID = 4713, Title = "Bar", Questions = new List<SurveyQuestion> { question } });

            var manager = SurveyManager.Instance;
            manager.JobProcessed += Processed;
            // No classic window is open here, so the manager is started by hand and stopped in
            // finally.
            manager.Start();
            try
            {
                // This overload carries the survey JSON with the answers in DeviceServer mode, so
                // no stored active survey is needed.
                manager.AddSurveyAnswers(survey, "{\"id\":4713,\"answers\":[{\"id\":1,\"value\":\"6\"}]}", null, null, AppModes.DeviceServer);
                manager.AddSurveyAnswers(survey, "{\"id\":4713,\"answers\":[{\"id\":1,\"value\":\"2\"}]}", null, null, AppModes.DeviceServer);
                Assert.True(processed.Wait(TimeSpan.FromSeconds(30)));
            }
            finally
            {
                manager.StopAndWait();
            }

            var workbook = Assert.Single(Directory.GetFiles(SurveyManager.EventSurveyLocation, "*.xlsx"));
            using (var package = new ExcelPackage(new FileInfo(workbook)))
            {
                var questions = package.Workbook.Worksheets["Survey"].Cells;
                // The sixth option sits in row 12, with its letter F in column 3 and its text in
                // column 4.
                Assert.Equal(new object[] { "F", "Drink 6" }, new[] { questions[12, 3].Value, questions[12, 4].Value });
                var answers = package.Workbook.Worksheets["Answers"].Cells;
                // Answers are written as option text rather than ID, in the order they were added:
                // value 6 becomes Drink 6 and value 2 becomes Drink 2.
                Assert.Equal(new object[] { "Drink 6", "Drink 2" }, new[] { answers[5, 3].Value, answers[6, 3].Value });
            }
        }
    }
}
