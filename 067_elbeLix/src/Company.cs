/*
 * Describes a company with id, name, active and closed flags and an optional server, and builds
 * its display text as "name : id", marked with a trailing asterisk when inactive.
 */
namespace elbeLix
{
    public class Company
    {
        public string name;
        public bool isActive;
        public string servername;
        public int server;
        /// <summary>
        /// Backing field for Id; ToString prints it and checks it for -1.
        /// </summary>
        int company;
        string formattedDisplayString;

        public string DisplayString { get { return this.ToString(); } }

        public int Id
        {
            get { return company; }
            set { company = value; }
        }

        public string FormattedDisplayString
        {
            // Falls back to ToString while no custom string has been set.
            get { return this.formattedDisplayString ?? this.ToString(); }
            set { this.formattedDisplayString = value; }
        }

        /// <summary>
        /// Only code in the same assembly can set this.
        /// </summary>
        public int MatchRank { get; internal set; }

        public bool isClosed = false;

        /// <summary>
        /// Leaves the server as -1 and the server name empty for a company created without server
        /// details.
        /// </summary>
        public Company(int id, string name, bool isActive = true)
        {
            this.Id = id;
            this.name = name;
            this.isActive = isActive;
            this.server = -1;
            this.servername = string.Empty;
        }
        public Company(int server, int company, string name, bool isActive, string servername)
        {
            this.company = company;
            this.name = name;
            this.isActive = isActive;
            this.server = server;
            this.servername = servername;
        }

        /// <summary>
        /// Gives an empty string when the id is -1 and the name is blank. Otherwise, for example,
        /// name "North" with id 7 gives "North : 7" when active and "North : 7 *" when inactive.
        /// </summary>
        public override string ToString()
        {
            if (this.company == -1 && string.IsNullOrWhiteSpace(this.name))
            {
                return string.Empty;
            }
            else if (isActive){
                return string.Format("{0} : {1}", this.name,this.company);
            }
            else
            {
                return string.Format("{0} : {1} *", this.name, this.company);
            }
        }
    }
}
