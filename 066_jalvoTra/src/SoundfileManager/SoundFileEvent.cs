namespace jalvoTra.SoundfileManager
{
    /// <summary>
    /// One queued operation: a source sound file to copy, move or overwrite onto a target
    /// component, with its outcome once applied.
    /// </summary>
    public class SoundFileEvent
    {
        public SoundFileObject SourceSoundFile { get; set; }
        public PBXComponent TargetPbxComponent { get; set; }
        public SoundFileEventType FileEvent { get; set; }
        public bool IsCompleted { get; set; }
        public string ErrorMessage { get; set; }
    }
}
