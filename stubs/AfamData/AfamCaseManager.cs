// Stand-in for the host application's data assembly AfamData: only the members that
// AfamCaseManagerReflector reaches by name, so that it can run without the host.
using System.Collections.Generic;
using System.IO;

namespace BelneLia.AspenFeedstockAssayManager.AfamData
{
    /// <summary>
    /// The one case manager; CurrentCase is null while no case is open.
    /// </summary>
    public class AfamCaseManager
    {
        static AfamCaseManager theManager = new AfamCaseManager();

        public static AfamCaseManager GetCaseManager()
        {
            return theManager;
        }

        public AfamCase CurrentCase { get; set; }

        /// <summary>
        /// Reads the file and adds it to the case; a missing file throws.
        /// </summary>
        public void ImportCaseWithGuids(AfamCase afamCase, string fileName)
        {
            afamCase.Imported[Path.GetFullPath(fileName)] = File.ReadAllText(fileName);
        }
    }

    /// <summary>
    /// A case: the text of each imported file by its full path.
    /// </summary>
    public class AfamCase
    {
        public Dictionary<string, string> Imported { get; } = new Dictionary<string, string>();
    }
}
