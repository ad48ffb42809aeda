/*
 * Adds an upload's file name, name, client path, URL and parameters to the inherited progress
 * model.
 */
namespace Helper
{
    public class UploadFileModel : ProgressBaseModel
    {
        public string FileName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string ClientPath { get; set; } = "";
        public string Url { get; set; }
        public System.Collections.Specialized.NameValueCollection Parameters { get; set; }
    }
}
