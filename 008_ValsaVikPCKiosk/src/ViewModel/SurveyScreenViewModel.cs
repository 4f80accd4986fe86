/*
 * Wraps the device server's survey for the survey dialog and turns the guest's input into a
 * SurveyResponse. SurveyScreenViewModel reads ServiceProvider.DeviceServer.Survey once, when it is
 * constructed, and builds a question view model for each question, each with an option view model
 * for each of its options. The view binds free text to Value and choices to IsChecked. Answer
 * reduces either to a string, or to null when nothing was given. Validate uses those nulls to
 * enforce a mandatory survey, and GetResponse, called by SharingScreenViewModel after acceptance,
 * collects the non-null answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ValsaVik.Client.Data;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// One option of a choice question.
    /// </summary>
    public class SurveyOptionViewModel
    {
        public int ID { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Set through the bound radio button or check box; Answer reads it.
        /// </summary>
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// One question: free text (String, Text) or options (Radio, Multiselect).
    /// </summary>
    public class SurveyQuestionViewModel
    {
        public SurveyQuestionViewModel(SurveyQuestion question)
        {
            Question = question;
            // Options are copied into view models with none checked; question.Options must not be
            // null or Select throws.
            Options = question.Options.Select(o => new SurveyOptionViewModel { ID = o.ID, Text = o.Text }).ToList();
        }

        public SurveyQuestion Question { get; private set; }

        public string Description
        {
            get
            {
                return Question.Description;
            }
        }

        /// <summary>
        /// Starts empty, so an untouched text question has a null Answer.
        /// </summary>
        public string Value { get; set; } = string.Empty;

        public List<SurveyOptionViewModel> Options { get; private set; }

        /// <summary>
        /// Radio buttons of one question share this group.
        /// </summary>
        public string GroupName
        {
            get
            {
                // Question ID 12 gives "question12", which keeps the radio buttons of different
                // questions in separate groups.
                return "question" + Question.ID;
            }
        }

        public Visibility TextVisibility
        {
            get
            {
                // Visible only for the two free-text kinds; MultiLine then tells them apart.
                return Question.Kind == SurveyQuestonType.String || Question.Kind == SurveyQuestonType.Text ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool MultiLine
        {
            get
            {
                return Question.Kind == SurveyQuestonType.Text;
            }
        }

        public Visibility RadioVisibility
        {
            get
            {
                return Question.Kind == SurveyQuestonType.Radio ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility MultiselectVisibility
        {
            get
            {
                return Question.Kind == SurveyQuestonType.Multiselect ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public string ScreenPath
        {
            get
            {
                // An empty path is turned into null, the same as no path.
                return string.IsNullOrEmpty(Question.QuestionScreenPath) ? null : Question.QuestionScreenPath;
            }
        }

        /// <summary>
        /// Choices are sent as option IDs, several joined by commas; null when unanswered.
        /// </summary>
        public string Answer
        {
            get
            {
                if (Question.Kind == SurveyQuestonType.Radio || Question.Kind == SurveyQuestonType.Multiselect)
                {
                    // IDs follow the order of the Options list, not the order of clicking, so
                    // checking options 7 and then 4 still gives "4,7".
                    var chosen = Options.Where(o => o.IsChecked).Select(o => o.ID.ToString()).ToList();
                    return chosen.Count == 0 ? null : string.Join(",", chosen);
                }
                // Every kind other than Radio and Multiselect is answered from Value. It is
                // trimmed, and whitespace only counts as unanswered.
                return string.IsNullOrWhiteSpace(Value) ? null : Value.Trim();
            }
        }
    }

    /// <summary>
    /// The event's survey, downloaded by DeviceServerProxy at login. A mandatory survey can't be
    /// skipped and needs every question answered.
    /// </summary>
    public class SurveyScreenViewModel : DialogViewModel
    {
        /// <summary>
        /// Both Started and TimeSpent in GetResponse are measured from this moment. When the survey
        /// runs after sharing, that is after the service dialog has closed.
        /// </summary>
        private readonly DateTime started = DateTime.UtcNow;

        public SurveyScreenViewModel()
        {
            Survey = ServiceProvider.DeviceServer.Survey;
            // With no survey, Questions is empty and Validate passes.
            Questions = Survey == null ? new List<SurveyQuestionViewModel>() : Survey.Questions.Select(q => new SurveyQuestionViewModel(q)).ToList();
        }

        public Survey Survey { get; private set; }

        public string Title
        {
            get
            {
                return Survey?.Title;
            }
        }

        public string Description
        {
            get
            {
                return Survey?.Description;
            }
        }

        public string WelcomeScreenPath
        {
            get
            {
                // As with ScreenPath, an empty path becomes null.
                return string.IsNullOrEmpty(Survey?.WelcomeScreenPath) ? null : Survey.WelcomeScreenPath;
            }
        }

        public List<SurveyQuestionViewModel> Questions { get; private set; }

        public Visibility SkipVisibility
        {
            get
            {
                // Skip is hidden only for a mandatory survey; it stays visible when there is no
                // survey.
                return Survey != null && Survey.Mandatory ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// The answers for the share request; type names the sharing service.
        /// </summary>
        public SurveyResponse GetResponse(string type)
        {
            // Survey must not be null here. Unanswered questions are left out rather than sent
            // empty. TimeSpent truncates to whole seconds, so 95.8 s becomes 95.
            return new SurveyResponse
            {
                ID = Survey.ID,
                Answers = Questions.Where(q => q.Answer != null).Select(q => new SurveyQuestionAnswer { ID = q.Question.ID, Value = q.Answer }).ToList(),
                Type = type,
                Started = started,
                TimeSpent = (int)(DateTime.UtcNow - started).TotalSeconds,
            };
        }

        protected override bool Validate()
        {
            // A mandatory survey fails when any Answer is null, such as a Multiselect with nothing
            // checked or whitespace-only text. Optional surveys always pass.
            if (Survey != null && Survey.Mandatory && Questions.Any(q => q.Answer == null))
            {
                Error = "Please answer every question.";
                return false;
            }
            return true;
        }
    }
}
