/*
 * Holds the display sources for one lesson block and turns them into cell text in Render. Render
 * uses the first source that is set: the lesson list, then the ContentTemplate through
 * ViewBuilder.BuildEntityLabel, then the fallback text, and otherwise returns null. Each lesson's
 * text comes from ViewBuilder.GetRootEntityText with the same root entity and view config.
 */
namespace CalnoVia.MINEREX4.ClientUI
{
    using CalnoVia.MINEREX.Model;
    using System;
    using System.Collections.Generic;

    internal class LessonBlockContent
    {
        private string fallbackText;
        private ContentTemplate template;
        private List<ViewLesson> lessons;

        public string GetFallbackText()
        {
            return this.fallbackText;
        }

        public void SetFallbackText(string value)
        {
            this.fallbackText = value;
        }

        public ContentTemplate GetTemplate()
        {
            return this.template;
        }

        public void SetTemplate(ContentTemplate value)
        {
            this.template = value;
        }

        public List<ViewLesson> GetLessons()
        {
            return this.lessons;
        }

        public void SetLessons(List<ViewLesson> value)
        {
            this.lessons = value;
        }

        public string Render(IRootEntity rootEntity, VcViewConfig viewConfig)
        {
            string result;
            // A lesson list that is not null but is empty still takes this branch and yields an
            // empty string, so the template and fallback text are not consulted.
            bool flag = this.GetLessons() != null;
            if (flag)
            {
                string lessonsText = "";
                foreach (ViewLesson viewLesson in this.GetLessons())
                {
                    lessonsText = lessonsText + ViewBuilder.GetRootEntityText(viewLesson, rootEntity, viewConfig) + Environment.NewLine;
                }
                // Every lesson line ends with Environment.NewLine ("\r\n"). Trimming '\r', then
                // '\n', then '\r' removes that last break while inner breaks stay, so "A\r\nB\r\n"
                // becomes "A\r\nB".
                lessonsText = lessonsText.Trim(new[] { '\r' }).Trim(new[] { '\n' }).Trim(new[] { '\r' });
                result = lessonsText;
            }
            else
            {
                bool flag2 = this.GetTemplate() != null;
                if (flag2)
                {
                    result = ViewBuilder.BuildEntityLabel(this.GetTemplate(), rootEntity, viewConfig);
                }
                else
                {
                    bool flag3 = !string.IsNullOrEmpty(this.GetFallbackText());
                    if (flag3)
                    {
                        result = this.GetFallbackText();
                    }
                    else
                    {
                        result = null;
                    }
                }
            }
            return result;
        }
    }
}
