/*
 * Loads an XML list that maps domain patterns to an address and port, taken by default from a
 * resource embedded in the assembly. Parse checks the document strictly and turns each element
 * into an Entry, which compiles its domain wildcard to an anchored regex once. Find tests a domain
 * against every entry and returns the target of the match with the longest pattern text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace VncGuiApp
{
    internal class VnmgList
    {
        /// <summary>
        /// One target: an address string and a port number.
        /// </summary>
        public struct Vnmg
        {
            public readonly string Address;
            public readonly ushort Port;

            public Vnmg(string address, ushort port)
            {
                Address = address;
                Port = port;
            }
        }

        public class ParseException : Exception
        {
            public ParseException(string message)
                : base(message)
            {
            }

            public ParseException(string format, params object[] args)
                : base(string.Format(format, args))
            {
            }

            public ParseException(string message, Exception ex)
                : base(message, ex)
            {
            }
        }

        private const string VNMG_LIST_RESOURCE_PATH = "Resources";
        private const string VNMG_LIST_FILENAME = "vnmg_list.xml";

        /// <summary>
        /// Kept in document order, which decides ties in Find.
        /// </summary>
        private List<Entry> entries;

        private VnmgList(List<Entry> entries)
        {
            this.entries = entries;
        }

        public static VnmgList LoadDefault()
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();

            // The resource name is built from the entry point's namespace, giving
            // "<namespace>.Resources.vnmg_list.xml".
            string rootNamespace = thisAssembly.EntryPoint.DeclaringType.Namespace;
            string manifestResourceName =
                string.Format("{0}.{1}.{2}", rootNamespace, VNMG_LIST_RESOURCE_PATH, VNMG_LIST_FILENAME);

            using (Stream stream = thisAssembly.GetManifestResourceStream(manifestResourceName))
            {
                if (stream != null)
                {
                    return VnmgList.Parse(stream);
                }
                else
                {
                    // A missing resource gives null and not an exception.
                    return null;
                }
            }
        }

        public static VnmgList Parse(Stream stream)
        {
            // Load Content
            XmlDocument doc = new XmlDocument();
            // Only XML syntax errors are wrapped in ParseException. Other exceptions from Load
            // pass through unchanged.
            try
            {
                doc.Load(stream);
            }
            catch (XmlException ex)
            {
                throw new VnmgList.ParseException("Failed to parse input as XML", ex);
            }

            // Read Content
            XmlElement docElem = doc.DocumentElement;
            if (docElem.Name != "vnmgs")
            {
                throw new VnmgList.ParseException("Unexpected document element: {0}", docElem.Name);
            }

            XmlNode versionAttrib = docElem.SelectSingleNode("@version");
            if (versionAttrib == null)
            {
                throw new VnmgList.ParseException("Missing version attribute");
            }

            // Only version "1.0" is accepted, and any other value is rejected at the end.
            if (versionAttrib.Value == "1.0")
            {
                List<Entry> entries = new List<Entry>();
                // "*" selects only child elements, so text and comments between entries are
                // ignored. An empty root gives an empty list.
                foreach (XmlElement vnmgElem in docElem.SelectNodes("*"))
                {
                    if (vnmgElem.Name != "vnmg")
                    {
                        throw new VnmgList.ParseException("Unexpected element: {0}", vnmgElem.Name);
                    }

                    XmlNode child = vnmgElem.SelectSingleNode("*");
                    if (child != null)
                    {
                        throw new VnmgList.ParseException("Unexpected child element: {0}", vnmgElem.Name);
                    }

                    // All three attributes must be present before any of them is read.
                    foreach (string attrName in new[] { "domain", "address", "port" })
                    {
                        if (!vnmgElem.HasAttribute(attrName))
                        {
                            throw new VnmgList.ParseException("Attribtue missing: {0}", attrName);
                        }
                    }

                    string domain = vnmgElem.Attributes["domain"].Value;
                    string address = vnmgElem.Attributes["address"].Value;
                    ushort port;
                    // TryParse limits ports to 0–65535, so "70000" or "abc" is rejected.
                    if (!ushort.TryParse(vnmgElem.Attributes["port"].Value, out port))
                    {
                        throw new VnmgList.ParseException("Invalid port number: {0}", vnmgElem.Attributes["port"].Value);
                    }

                    entries.Add(new Entry(domain, new Vnmg(address, port)));
                }

                return new VnmgList(entries);
            }
            else
            {
                throw new VnmgList.ParseException("Unsupported version: {0}", versionAttrib.Value);
            }
        }

        /// <summary>
        /// Compares the lengths of the raw pattern strings, not of the matched text. For "x.a.b",
        /// the entries "*.b" and "*.a.b" both match, and "*.a.b" wins because it is longer. On
        /// equal length, &lt;= lets the later entry replace the earlier one.
        /// </summary>
        public Vnmg? Find(string domain)
        {
            Entry? entry = null;
            // Singleline lets "." in the compiled pattern also match newline characters.
            foreach (Entry candidate in entries.FindAll(e => Regex.IsMatch(domain, e.Pattern, RegexOptions.Singleline)))
            {
                if (entry != null)
                {
                    if (entry.Value.Domain.Length <= candidate.Domain.Length)
                    {
                        entry = candidate;
                    }
                }
                else
                {
                    entry = candidate;
                }
            }

            if (entry != null)
            {
                return entry.Value.Vnmg;
            }
            else
            {
                return null;
            }
        }

        private struct Entry
        {
            public readonly string Domain;
            public readonly string Pattern;
            public readonly Vnmg Vnmg;

            public Entry(string domain, Vnmg vnmg)
            {
                Domain = domain;
                Pattern = WildcardToRegex(domain);
                Vnmg = vnmg;
            }

            /// <summary>
            /// Each '*' becomes ".+", which needs at least one character, and every other character
            /// is escaped. So "*.b" becomes "^.+\.b$", which matches "x.b" but not ".b" or "b".
            /// </summary>
            private static string WildcardToRegex(string domain)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append('^');

                foreach (char c in domain)
                {
                    if (c == '*')
                    {
                        sb.Append(".+");
                    }
                    else
                    {
                        sb.Append(Regex.Escape(c.ToString()));
                    }
                }

                sb.Append('$');
                return sb.ToString();
            }
        }
    }
}
