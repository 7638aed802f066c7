// A stand-in for the Windows Phone SDK: System.IO.IsolatedStorage.IsolatedStorageSettings. The
// settings are kept in a file of the app's isolated store, so what one run saves the next reads.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";

        private static IsolatedStorageSettings applicationSettings;

        private Dictionary<string, object> settings = new Dictionary<string, object>();

        /// <summary>
        /// The app's settings, loaded from its isolated store when first read.
        /// </summary>
        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    applicationSettings = new IsolatedStorageSettings();
                    using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        if (store.FileExists(FileName))
                        {
                            using (var stream = store.OpenFile(FileName, FileMode.Open))
                            {
                                applicationSettings.settings = (Dictionary<string, object>)Serializer().ReadObject(stream);
                            }
                        }
                    }
                }
                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return settings[key]; }
            set { settings[key] = value; }
        }

        public bool Contains(string key)
        {
            return settings.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            settings.Add(key, value);
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            if (settings.TryGetValue(key, out var stored) && stored is T typed)
            {
                value = typed;
                return true;
            }
            value = default(T);
            return false;
        }

        /// <summary>
        /// Writes the settings to the app's isolated store.
        /// </summary>
        public void Save()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var stream = store.OpenFile(FileName, FileMode.Create))
            {
                Serializer().WriteObject(stream, settings);
            }
        }

        private static DataContractSerializer Serializer()
        {
            return new DataContractSerializer(typeof(Dictionary<string, object>),
                new DataContractSerializerSettings { DataContractResolver = new TypeNameResolver() });
        }

        /// <summary>
        /// Names each stored value by its full type name, so any type can be read back.
        /// </summary>
        private sealed class TypeNameResolver : DataContractResolver
        {
            public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
            {
                var names = new XmlDictionary();
                typeName = names.Add(XmlConvert.EncodeLocalName(type.AssemblyQualifiedName));
                typeNamespace = names.Add("urn:type");
                return true;
            }

            public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
            {
                return Type.GetType(XmlConvert.DecodeName(typeName));
            }
        }
    }
}
