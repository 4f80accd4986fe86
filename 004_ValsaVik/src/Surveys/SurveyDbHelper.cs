/*
 * Stores a survey and its collected answers in an Excel workbook through EPPlus. InitializeDb
 * builds the workbook once, with a "Survey" sheet listing the questions and options and an
 * "Answers" sheet holding one header column per question. AddAnswer calls it first and then
 * appends one response row. Both methods rely on the same layout: answer headers on row 4,
 * responses from row 5, and question columns from column 3 in the order of survey.Questions.
 * OptionLetter supplies labels for options past the fifth.
 */
using System;
using System.IO;
using System.Linq;

using OfficeOpenXml;

using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;

namespace ValsaVik.Surveys
{
    static class SurveyDbHelper
    {
        // Create the initial excel page for the Survey and Question Data
        public static void InitializeDb(Survey survey, string path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                // An existing file is left as it is, so the layout is only written the first time;
                // later calls, including the one from each AddAnswer, stop here.
                if (fileInfo.Exists)
                {
                    return;
                }

                // The package is saved to this path, so the directory has to exist first.
                if (!fileInfo.Directory.Exists) fileInfo.Directory.Create();

                using (ExcelPackage excelPackage = new ExcelPackage(fileInfo))
                {
                    ExcelWorkbook excelWorkbook = excelPackage.Workbook;

                    ExcelWorksheet worksheet = excelWorkbook.Worksheets.Add("Survey");

                    // The narrow column 3 holds only the option letters, and the option text goes
                    // in column 4.
                    worksheet.Column(3).Width = 3;

                    // Row 2 holds the title and row 3 the description, row 4 stays empty, and the
                    // first question starts on row 5.
                    var rowcount = 2;
                    worksheet.Cells[rowcount, 2].Value = survey.Title;
                    worksheet.Cells[rowcount, 2].Style.Font.Bold = true;
                    worksheet.Cells[rowcount, 2].Style.Font.Size = 18;

                    rowcount++;
                    worksheet.Cells[rowcount, 2].Value = survey.Description;
                    worksheet.Cells[rowcount, 2].Style.Font.Bold = true;

                    rowcount++;
                    rowcount++;

                    int questionCount = 0;
                    foreach (var question in survey.Questions)
                    {
                        questionCount++;
                        worksheet.Cells[rowcount, 2].Value = $"{questionCount}. {question.Description}";
                        worksheet.Cells[rowcount, 2].Style.Font.Bold = true;
                        
                        rowcount++;
                        
                        // Any kind other than ChoiceSingle is labelled as a single line of text.
                        if (question.Kind == SurveyQuestonType.ChoiceSingle)
                            worksheet.Cells[rowcount, 2].Value = "Select One";
                        else
                            worksheet.Cells[rowcount, 2].Value = "Single Line";
                        
                        worksheet.Cells[rowcount, 2].Style.Font.Italic = true;
                        rowcount++;


                        if (question.Kind == SurveyQuestonType.ChoiceSingle)
                        {
                            int optionIndex = 0;
                            // The first five letters come from this list, and further options get
                            // letters from OptionLetter.
                            string[] optionValues = new string[] {"A","B","C","D","E" };

                            foreach (var option in question.Options)
                            {
                                // For the seventh option, optionIndex is 6, which is past the
                                // list, so OptionLetter(6) gives "G".
                                worksheet.Cells[rowcount, 3].Value = optionIndex < optionValues.Length ? optionValues[optionIndex] : OptionLetter(optionIndex);
                                worksheet.Cells[rowcount, 3].Style.Font.Bold = true;
                                worksheet.Cells[rowcount, 4].Value = option.Value;

                                rowcount++;
                                optionIndex++;
                            }
                        }
                        // Leaves a blank row between questions.
                        rowcount++;
                    }


                    var answerSheet = excelWorkbook.Worksheets.Add("Answers");

                    // Row 4 gets the headers: question 1 in column 3, question 2 in column 4 and
                    // so on, matching the column AddAnswer writes each answer to.
                    rowcount = 2;
                    answerSheet.Cells[rowcount, 2].Value = "Answers";
                    answerSheet.Cells[rowcount, 2].Style.Font.Bold = true;
                    answerSheet.Cells[rowcount, 2].Style.Font.Size = 18;

                    rowcount++;
                    rowcount++;

                    int colcount = 3;
                    questionCount = 0;
                    foreach (var question in survey.Questions)
                    {
                        questionCount++;
                        answerSheet.Cells[rowcount, colcount].Value = $"{questionCount}. Question";
                        answerSheet.Cells[rowcount, colcount].Style.Font.Bold = true;
                        answerSheet.Column(colcount).Width = 20;
                        colcount++;
                    }

                    excelPackage.Save();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so a caller cannot tell from this method
                // whether the workbook was created.
                Logger.Error(ex, "SurveyDbHelper: Initialization has failed");
            }
        }

        // Adding the answer to the Excel File
        public static void AddAnswer(Survey survey, SurveyAnswers surveyAnswers, string path)
        {
            try
            {
                // Runs before the ID check, so the workbook is created even when the answers
                // belong to another survey and nothing is added.
                InitializeDb(survey, path);

                if (survey.ID != surveyAnswers.ID) return;

                using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(path)))
                {
                    ExcelWorkbook excelWorkbook = excelPackage.Workbook;

                    ExcelWorksheet answerSheet = excelWorkbook.Worksheets["Answers"];

                    // Responses start on row 5, right after the headers. The scan stops at the
                    // first row whose column 2 is empty, so column 2 must be filled on every
                    // response row for the next one to land below it.
                    int rowCount = 5;
                    while (true)
                    {
                        if (answerSheet.Cells[rowCount, 2].Value == null)
                            break;
                        else
                            rowCount++;
                    }
                    // The running response number: row 5 gets 1 and row 6 gets 2.
                    answerSheet.Cells[rowCount, 2].Value = rowCount - 4;
                    int colcount = 3;

                    foreach (var question in survey.Questions)
                    {
                        // A question with no matching answer leaves its cell empty but still
                        // advances the column, which keeps later answers under their own headers.
                        var answer = surveyAnswers.Answers.FirstOrDefault(a => a.ID == question.ID);
                        if (answer != null)
                        {
                            if (question.Kind == SurveyQuestonType.ChoiceSingle)
                            {
                                // For a single choice the answer holds the option ID as text, and
                                // the option's text is what gets stored; an unknown ID leaves the
                                // cell empty.
                                var optionValue = question.Options.FirstOrDefault(o => string.Equals(o.ID.ToString(), answer.Value));
                                if (optionValue != null)
                                    answerSheet.Cells[rowCount, colcount].Value = optionValue.Value;
                            }
                            else
                            {
                                answerSheet.Cells[rowCount, colcount].Value = answer.Value;
                            }
                        }

                        colcount++;
                    }

                    excelPackage.Save();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SurveyDbHelper: Adding answer to the DB has failed");
                // Unlike InitializeDb, errors here are rethrown after logging.
                throw;
            }
        }

        /// <summary>
        /// Turns a zero-based index into spreadsheet-style letters: 0 is "A", 25 is "Z" and 26 is
        /// "AA". For 26 the loop starts at 27 and writes 'A' for 26 % 26 = 0. It then moves to 26 /
        /// 26 = 1 and writes another 'A'.
        /// </summary>
        private static string OptionLetter(int index)
        {
            string letters = "";
            for (index++; index > 0; index = (index - 1) / 26)
                letters = (char)('A' + (index - 1) % 26) + letters;
            return letters;
        }
    }
}
