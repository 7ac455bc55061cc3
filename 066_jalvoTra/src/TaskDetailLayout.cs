/*
 * Plain data holder for a description text and a splitter position.
 */
namespace jalvoTra
{
    public class TaskDetailLayout
    {
        public string DescriptionTB { get; set; }
        public int DescriptionSplitter { get; set; }
    }
}
