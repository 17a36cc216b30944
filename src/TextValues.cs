/*
 * Reads and writes a list of text values in an XML file, guarded by a machine-wide named mutex so
 * that instances in separate processes take turns on the file. The constructor waits up to five
 * seconds for the lock. Without the lock, reads return an empty array and writes do nothing.
 * Dispose releases the lock, and until then other instances wait for it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ImageEditor
{
    class TextValues : IDisposable
    {
        /// <summary>
        /// The Global prefix makes the name visible across all sessions on the machine.
        /// </summary>
        Mutex _mutex = new Mutex(false, "Global\\BasicImageEditor{E0D6C0DA-5FB0-453d-9F58-4F88DCA20A84}");
        //without the lock the file is neither read nor written
        bool _owned;

        public TextValues()
        {
            try
            {
                _owned = _mutex.WaitOne(5000, false);
            }
            catch (AbandonedMutexException)
            {
                //the holder ended without releasing it, and the lock is now ours
                _owned = true;
            }
        }

        public void Dispose()
        {
            if (_owned)
            {
                // A mutex must be released by the thread that acquired it, so Dispose belongs on
                // the thread that constructed the instance.
                _mutex.ReleaseMutex();
            }
            _mutex.Close();
        }

        string FilePath
        {
            get
            {
                Options.CurrentOptions options = Options.CurrentOptions.Instance;
                if (options.UseDefaultTextValuesFile)
                {
                    return DefaultStorage();
                }
                else
                {
                    return options.TextValuesFile;
                }
            }
        }

        static string DefaultStorage()
        {
            //obtain common app data
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            //create the program's folder if needed
            folder = System.IO.Path.Combine(folder, "BasicImageEditor");
            // The folder is created on first use so that saving into it can succeed.
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }

            return System.IO.Path.Combine(folder, "TextValues.conf");
        }

        public string[] ReadTextValues()
        {
            try
            {
                if (!_owned)
                {
                    return new string[] { };
                }
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, the loader fetches no external entities or DTDs referenced by
                // the file.
                doc.XmlResolver = null;
                doc.Load(FilePath);
                List<string> data = new List<string>(doc.DocumentElement.ChildNodes.Count);
                // Only a root named TextValues counts, and only its Value children are read, as
                // inner text; anything else is skipped.
                if (doc.DocumentElement.Name == "TextValues")
                {
                    foreach (System.Xml.XmlNode node in doc.DocumentElement)
                    {
                        if (node.Name == "Value")
                        {
                            data.Add(node.InnerText);
                        }
                    }
                }

                return data.ToArray();
            }
            catch
            {
                // A missing or malformed file, like any other error, yields an empty array.
                return new string[] { };
            }
        }

        public void WriteTextValues(System.Collections.IEnumerable objects)
        {
            try
            {
                if (!_owned)
                {
                    return;
                }
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                System.Xml.XmlElement root = doc.CreateElement("TextValues");
                doc.AppendChild(root);
                foreach (object obj in objects)
                {
                    System.Xml.XmlElement item = doc.CreateElement("Value");
                    // A null item makes ToString throw, and that exception is caught before Save,
                    // so nothing is written.
                    item.InnerText = obj.ToString();
                    root.AppendChild(item);
                }

                // Saving replaces the whole file.
                doc.Save(FilePath);
            }
            catch
            { }
        }
    }
}
