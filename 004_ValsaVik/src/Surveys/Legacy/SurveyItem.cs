/*
 * Holds an older survey format as plain objects that Json.NET serializes field by field. A
 * SurveyItem owns a list of SurveyQuestion entries, and each question owns a MultipleChoiceItems
 * set of answer strings. Each class has a default constructor that fills every member with an
 * empty or unset value. Each also has a copy constructor that builds a deep copy, so a copy never
 * shares a list or nested object with its source.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
namespace ValsaVik.Surveys.Legacy
{
    /// <summary>
    /// Fields mode makes Json.NET read and write every field, including the hidden backing fields
    /// of the auto-properties, instead of the public properties.
    /// </summary>
    [JsonObject(MemberSerialization.Fields)]
    public class SurveyQuestion
    {

        public SurveyQuestion()
        {
            QuestionType = Type.Unset;  
            MultipleChoiceItemCollection = new MultipleChoiceItems();  
            QuestionText = "";
            QuestionResponse = string.Empty;


        }
        /// <summary>
        /// string.Copy throws on null, so the other question's text and response must be non-null,
        /// as the default constructor leaves them.
        /// </summary>
        public SurveyQuestion(SurveyQuestion other)
        {
            QuestionType = other.QuestionType;
            MultipleChoiceItemCollection = new MultipleChoiceItems(other.MultipleChoiceItemCollection);
            QuestionText = string.Copy(other.QuestionText);
            QuestionResponse = string.Copy(other.QuestionResponse);

        }
        
        public string QuestionResponse { set; get; }
       
        public Type QuestionType { set; get; }

        public String QuestionText { set; get; }

        public MultipleChoiceItems MultipleChoiceItemCollection { set; get; }
        public enum Type
        {
            Unset,
            MultipleChoice,
            TextResponse
        };

        [JsonObject(MemberSerialization.Fields)]
        public class MultipleChoiceItems
        {
            /// <summary>
            /// SelectedIndex starts at -1, an index that matches no entry in Collection.
            /// </summary>
            public MultipleChoiceItems() { Collection = new List<string>(); SelectedIndex = -1; }
            public MultipleChoiceItems(MultipleChoiceItems other)
            {
                Collection = new List<string>();
                foreach (var item in other.Collection)
                {
                    Collection.Add(string.Copy (item));
                }
                SelectedIndex = other.SelectedIndex;

            }
            public int SelectedIndex { set; get; }

            public List<String> Collection { set; get; }
        };
    };

    [JsonObject(MemberSerialization.Fields)]
    public class SurveyItem
    {
        /// <summary>
        /// Read-only view of mQuestionList: callers can change the list's contents but cannot
        /// replace the list, and serialization goes through the field.
        /// </summary>
        public List<SurveyQuestion> QuestionList => mQuestionList;
        List<SurveyQuestion> mQuestionList;

        public string Title {set; get; }
        public string FilenameNoExtension { set; get; } 

        public bool IsActive { set; get; }

        public SurveyType Type { set; get; }

        public int Version { set; get; }

        public string id { set; get; }

        public enum SurveyType
        {
            Unset,
            Mandatory,
            Optional

        }
        public SurveyItem()
        {
            mQuestionList = new List<SurveyQuestion>();
            Title = "";  
            FilenameNoExtension = ""; 
            IsActive = false; 

            Version = 0;
            id = "";

            Type =SurveyType.Unset;
         
        }
        /// <summary>
        /// Each question is rebuilt through its copy constructor, so the new item's questions and
        /// their choice lists are separate objects. Title, FilenameNoExtension and id must be
        /// non-null for string.Copy.
        /// </summary>
        public SurveyItem(SurveyItem other)
        {

            mQuestionList = new List<SurveyQuestion>();
            foreach (var item in other.QuestionList)
            {
                mQuestionList.Add(new SurveyQuestion(item));
            }
            Title = string.Copy(other.Title);
            FilenameNoExtension = string.Copy(other.FilenameNoExtension);
            IsActive = other.IsActive;

            Version = other.Version;
             id = string.Copy(other.id);

            Type = other.Type;
        }
    };

}
