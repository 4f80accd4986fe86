/*
 * Dialog that edits one survey question in place: the question text, whether the answer is a
 * single line or one choice from a list, and up to five options. Every control change writes
 * straight into the SurveyQuestion passed in (or a new one), so cancelling does not undo edits
 * already made. ShowOptionControls redraws the option rows from the Options list after each add or
 * remove. ShowType shows or hides the options panel and resizes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ValsaVik.EventCloud;

namespace ValsaVik.Surveys
{
    public partial class SurveyQuestionsEditor : Form
    {
        #region Fields

        /// <summary>
        /// One row per option slot, holding label, text box, remove button and add button in that
        /// order. The fifth row has no add button, which caps options at five.
        /// </summary>
        private Control[][] _optionControls;

        #endregion

        #region Variables

        private const string SINGLE_LINE = "Single Line";
        private const string SELECT_ONE = "Select One";

        #endregion

        #region Constructors

        public SurveyQuestionsEditor()
            : this(null)
        {
        }

        public SurveyQuestionsEditor(SurveyQuestion surveyQuestion)
        {
            InitializeComponent();

            if (surveyQuestion == null)
                _surveyQuestion = new SurveyQuestion();
            else
                _surveyQuestion = surveyQuestion;

            // These rows must be built before the combo box selection below. Setting SelectedItem
            // raises SelectedIndexChanged, whose handler reaches these rows through ShowType.
            _optionControls = new[]
                                  {
                                      new Control[] { this.lblOption1, this.txtOption1, this.btnOption1Remove, this.btnOption1Add },
                                      new Control[] { this.lblOption2, this.txtOption2, this.btnOption2Remove, this.btnOption2Add },
                                      new Control[] { this.lblOption3, this.txtOption3, this.btnOption3Remove, this.btnOption3Add },
                                      new Control[] { this.lblOption4, this.txtOption4, this.btnOption4Remove, this.btnOption4Add },
                                      new Control[] { this.lblOption5, this.txtOption5, this.btnOption5Remove }
                                  };

            cmbType.Items.Add(SINGLE_LINE);
            cmbType.Items.Add(SELECT_ONE);

            // Any kind other than String opens the editor in choice mode.
            if (_surveyQuestion.Kind == SurveyQuestonType.String)
                cmbType.SelectedItem = SINGLE_LINE;
            else
                cmbType.SelectedItem = SELECT_ONE;

            this.txtQuestion.Text = _surveyQuestion.Description;
        }

        #endregion

        #region Properties

        public bool IsChoice
        {
            get
            {
                return cmbType.Text == SELECT_ONE;
            }
        }

        private SurveyQuestion _surveyQuestion = null;

        public SurveyQuestion SurveyQuestion
        {
            get
            {
                return _surveyQuestion;
            }
        }

        #endregion

        #region Events

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbType.Text == SELECT_ONE)
                _surveyQuestion.Kind = SurveyQuestonType.Choice;
            else
                _surveyQuestion.Kind = SurveyQuestonType.String;

            ShowType((string) cmbType.SelectedItem);
        }

        /// <summary>
        /// In choice mode, a question with no options gets one empty option so the first row
        /// appears; otherwise the stored values are copied into the text boxes. At the designer
        /// sizes, the buttons go to 289 below the panel, giving a form height of 362, or to 126
        /// below the combo box, giving 199.
        /// </summary>
        private void ShowType(string type)
        {           
            if (type == SELECT_ONE)
            {
                cmbType.SelectedItem = SELECT_ONE;

                if (_surveyQuestion.Options.Count == 0)
                {
                    _surveyQuestion.Options = new List<SurveyQuestionOption>();
                    AddOption();
                }
                else
                {
                    for (int i = 0; i < _surveyQuestion.Options.Count; i++)
                        _optionControls[i][1].Text = _surveyQuestion.Options[i].Value;

                    ShowOptionControls();
                }

                pnlOptions.Visible = true;
                btnOk.Top = btnCancel.Top = pnlOptions.Bottom + 20;
            }
            else
            {
                pnlOptions.Visible = false;
                cmbType.SelectedItem = SINGLE_LINE;
                btnOk.Top = btnCancel.Top = cmbType.Bottom + 20;
            }

            this.Height = btnOk.Bottom + 50;
        }

        private void btnOptionAdd_Click(object sender, EventArgs e)
        {
            AddOption();
        }

        private void btnOptionRemove_Click(object sender, EventArgs e)
        {
            // Tag holds the zero-based row index as a string. The remaining options are then
            // renumbered from 1, so removing row 1 from IDs 1, 2, 3 leaves IDs 1, 2.
            _surveyQuestion.Options.RemoveAt(Convert.ToInt32(((Control)sender).Tag));

            int id = 0;
            _surveyQuestion.Options.ForEach(o => o.ID = ++id);

            ShowOptionControls();
        }

        #endregion

        #region Methods

        private void AddOption()
        {
            // The new ID is one past the count, which matches the 1-based numbering that removal
            // restores.
            _surveyQuestion.Options.Add(new SurveyQuestionOption() { ID = _surveyQuestion.Options.Count + 1 });
            ShowOptionControls();
        }

        private void ShowOptionControls()
        {
            for (int i = 0; i < _optionControls.Length; i++)
            {
                for (int j = 0; j < _optionControls[i].Length; j++)
                {
                    Control ctl = _optionControls[i][j];

                    // Rows before the last option show label, text box and remove button; the last
                    // option's row also shows its add button; later rows are hidden. With two
                    // options, row 0 shows three controls, row 1 shows four, and rows 2 to 4 show
                    // none.
                    if (i < _surveyQuestion.Options.Count - 1)
                    {
                        ctl.Visible = j < 3;
                    }
                    else if (i == _surveyQuestion.Options.Count - 1)
                    {
                        ctl.Visible = true;
                    }
                    else
                    {
                        ctl.Visible = false;
                    }
                }
            }

            for (int i = 0; i < _optionControls.Length; i++)
            {
                Control ctl = _optionControls[i][1];

                if (i <= _surveyQuestion.Options.Count - 1)
                {
                    ctl.Text = _surveyQuestion.Options[i].Value;
                }
                else
                {
                    ctl.Text = string.Empty;
                }
            }

            // The first remove button is disabled when only one option is left, so the list never
            // becomes empty through it.
            _optionControls[0][2].Enabled = _surveyQuestion.Options.Count > 1;
            _optionControls[_surveyQuestion.Options.Count - 1][1].Focus();
        }

        #endregion

        

        private void txtOption_TextChanged(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(((Control)sender).Tag);

            // Filling text boxes in ShowOptionControls raises this event for unused rows too. The
            // bound check stops those rows from writing to options that do not exist.
            if (index < _surveyQuestion.Options.Count)
                _surveyQuestion.Options[index].Value = ((Control)sender).Text;
        }

        private void txtQuestion_TextChanged(object sender, EventArgs e)
        {
            _surveyQuestion.Description = txtQuestion.Text;
        }
    }
}
