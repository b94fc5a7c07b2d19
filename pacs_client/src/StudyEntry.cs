/*
 * Holds one study's fields, which are set once in the constructor and never changed afterwards.
 * They are handed out singly through read-only properties, or all at once as a string array for
 * one list row.
 */
using System;

namespace pacs_client
{
    ///<summary>
    /// in main display, displays studies from database query</summary>
    public class StudyEntry
    {
        private string  m_strPtName;
        private string  m_strPtId;
        private string  m_strMod;
        private DateTime    m_dtSt;
        private string  m_strBodyPart;
        private string  m_strAccn;
        private string  m_strPath;

        /// <summary>
        /// Stores each argument unchanged, with no checks for null or empty values.
        /// </summary>
        public StudyEntry( string strPtNameArg, string strPtIdArg, string strModArg, DateTime dtStArg, string  strBodyPartArg, string strAccnArg, string strPathArg )
        {
            m_strPtName = strPtNameArg;
            m_strPtId = strPtIdArg;
            m_strMod = strModArg;
            m_dtSt = dtStArg;
            m_strBodyPart = strBodyPartArg;
            m_strAccn = strAccnArg;
            m_strPath = strPathArg;
        }

        public String[]
        astrView
        {
            get {
                // Builds a new array on each get, so a caller that changes it leaves the entry
                // untouched. The date is formatted with DateTime.ToString() under the current
                // culture.
                return                          // order shows up in ListView
                    new String[] {
                        m_strPtName,
                        m_strPtId,
                        m_strMod,
                        m_dtSt.ToString(),
                        m_strBodyPart,
                        m_strAccn,
                        m_strPath
                    };
            }
        }

        /// <summary>
        /// The patient name has no property of its own and is reachable only through astrView.
        /// </summary>
        public string       strPtId { get { return m_strPtId; } }

        public string       strMod { get { return m_strMod; } }

        /// <summary>
        /// Keeps the raw DateTime that astrView turns into text, so date comparisons can use this
        /// instead of the formatted string.
        /// </summary>
        public DateTime     dt { get { return m_dtSt; } }

        public string       strBodyPart { get { return m_strBodyPart; } }

        public string       strAccn { get { return m_strAccn; } }

        public string       strPath { get { return m_strPath; } }
    }
}
