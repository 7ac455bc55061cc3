/*
 * Saves and restores a DevHtmlEditor's height as JSON. GetLayout writes an object such as
 * {"Height":240}, and LoadHtmlEditorLayout reads that text back and applies it.
 */
using elbeLix;
using Newtonsoft.Json;


namespace jalvoTra.TextBoxLayoutSerializer
{
    public class HtmlEditorLayoutManager
    {
        public static string GetLayout(DevHtmlEditor radTextBox)
        {
            var layout = new HtmlEditorLayout
            {
                Height = radTextBox.Height
            };
            var layoutJson = JsonConvert.SerializeObject(layout);
            return layoutJson;
        }

        public static void LoadHtmlEditorLayout(string layoutData, DevHtmlEditor htmlEditor)
        {
            if (layoutData == null) return;
            var layout = JsonConvert.DeserializeObject<HtmlEditorLayout>(layoutData);
            // A stored JSON null gives a null layout and leaves the editor unchanged; a document
            // without Height yields 0.
            if (layout == null) return;

                htmlEditor.Height = layout.Height;
            

            
        }

        private class HtmlEditorLayout
        {
            public int Height { get; set; }
        }
    }

}
