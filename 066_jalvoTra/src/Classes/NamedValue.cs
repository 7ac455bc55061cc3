namespace jalvoTra
{
    /// <summary>
    /// An option with an id, a shown name and the value it stands for (bound by "Id" and "Name"
    /// in frmChooseOrderType; a program's filter parameters by position, key and value).
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class NamedValue
    {
        public NamedValue()
        {
        }

        public NamedValue(int id, string name, object value)
        {
            Id = id;
            Name = name;
            Value = value;
        }

        [ProtoBuf.ProtoMember(1)]
        public int Id { get; set; }

        [ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// The value as saved in a layout file (a saved value is read back as its text).
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        private string ValueText
        {
            get => Value?.ToString();
            set => Value = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
