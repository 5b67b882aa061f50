// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI.Services): state persistence.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Microsoft.Practices.CompositeUI.Services
{
    public interface IStatePersistenceService
    {
        void Save(State state);
        State Load(string id);
        bool Contains(string id);
        void Remove(string id);
    }

    /// <summary>Keeps each work item's State in the file &lt;basePath&gt;/&lt;id&gt;.state, written with BinaryFormatter.</summary>
    public class FileStatePersistenceService : IStatePersistenceService
    {
        private readonly string basePath;

        public FileStatePersistenceService(string basePath) { this.basePath = basePath; }

        private string FileFor(string id)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentException("A state needs an ID to be stored.", "id");
            return Path.Combine(basePath, id + ".state");
        }

        public void Save(State state)
        {
            string file = FileFor(state.ID);
            byte[] data;
            try { data = Serialize(state); }
            catch (SerializationException)
            {
                // Keep what can be kept: drop (and report) the values that cannot be serialized.
                State copy = new State(state.ID);
                foreach (string key in state.Keys)
                {
                    try { Serialize(state[key]); copy[key] = state[key]; }
                    catch (SerializationException e) { Trace.WriteLine("State " + state.ID + ": \"" + key + "\" not saved: " + e.Message); }
                }
                data = Serialize(copy);
            }
            Directory.CreateDirectory(basePath);
            File.WriteAllBytes(file, data);
        }

        private static byte[] Serialize(object graph)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                if (graph != null) new BinaryFormatter().Serialize(buffer, graph);
                return buffer.ToArray();
            }
        }

        public State Load(string id)
        {
            using (FileStream stream = File.OpenRead(FileFor(id)))
                return (State)new BinaryFormatter().Deserialize(stream);
        }

        public bool Contains(string id) { return File.Exists(FileFor(id)); }

        public void Remove(string id)
        {
            string file = FileFor(id);
            if (File.Exists(file)) File.Delete(file);
        }
    }
}
