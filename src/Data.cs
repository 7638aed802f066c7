#region Usings

using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using IxnoTro.WindowsPhone.Resource;

#endregion

namespace IxnoTro.WindowsPhone
{
    /// <summary>
    /// Static wrappers around isolated storage, both for application settings and for files written
    /// with DataContractSerializer.
    /// </summary>
    [KnownType(typeof(object))]
    [System.Runtime.Serialization.DataContractAttribute]
    public static class Data
    {
        public static void SaveSetting(string key, object value)
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
            {
                IsolatedStorageSettings.ApplicationSettings[key] = value;
            }
            else
            {
                IsolatedStorageSettings.ApplicationSettings.Add(key, value);
            }

            // Save is called after every write, so each call persists the whole settings store at
            // once.
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        public static object GetSetting(string key)
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
            {
                return IsolatedStorageSettings.ApplicationSettings[key];
            }
            else
            {
                // A missing key and a stored null both come back as null.
                return null;
            }
        }

        /// <summary>
        /// The length of the last file read by GetSavedObject. It stays at its previous value when
        /// no file is read.
        /// </summary>
        private static double fileSize = 0;
        public static double FileSize
        {
            get { return Data.fileSize; }
        }


        /// <summary>
        /// Gets the saved object.
        /// </summary>
        /// <param name="dataFileName">Name of the data file.</param>
        /// <returns></returns>
        public static object GetSavedObject(string dataFileName)
        {
            return GetSavedObject(dataFileName, false, false);
        }
        /// <summary>
        /// Gets the saved object.
        /// </summary>
        /// <param name="dataFileName">Name of the data file.</param>
        /// <returns></returns>
        public static object GetSavedObject(string dataFileName, bool throwDataNotFoundException)
        {
            return GetSavedObject( dataFileName, throwDataNotFoundException, false);
        }

        /// <summary>
        /// Gets the saved object.
        /// </summary>
        /// <param name="dataFileName">Name of the data file.</param>
        /// <returns></returns>
        public static object GetSavedObject(string dataFileName, bool throwDataNotFoundException, bool suppressExceptions)
        {
            // When no file exists and no exception is requested, the caller gets a plain new
            // object rather than null.
            object objectReturn = new object();
            try
            {
                // Get the data file from file storage
                using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    string directoryPath = Path.Combine(Information.CleanedAppName, dataResource.dataFolderName);
                    string filePath = Path.Combine(directoryPath, dataFileName);

                    if (file.FileExists(filePath))
                    {
                        using (IsolatedStorageFileStream isoFileStream = file.OpenFile(filePath, System.IO.FileMode.Open))
                        {
                            // Load from Isolated Storage file
                            DataContractSerializer serializer = new DataContractSerializer(typeof(object), SavedObjectSettings);
                            objectReturn = serializer.ReadObject(isoFileStream);
                            fileSize = isoFileStream.Length;
                        }
                    }
                    else
                    {
                        if (throwDataNotFoundException)
                        {
                            // This is a general Exception, not an IsolatedStorageException, so
                            // suppressExceptions never swallows it.
                            Exception ex = new Exception(dataResource.errorMessageNoDataAvailable);
                            throw ex;
                        }
                    }
                }
            }
            catch (IsolatedStorageException ex)
            {
                // Only IsolatedStorageException is covered by suppressExceptions. Serialization
                // errors always propagate.
                if (!suppressExceptions) throw ex;
            }

            return objectReturn;
        }

        /// <summary>
        /// Saves the object.
        /// </summary>
        /// <param name="dataFileName">Name of the data file.</param>
        /// <param name="objectToBeSaved">The object to be saved.</param>
        public static void SaveObject(string dataFileName, object objectToBeSaved)
        {
            SaveObject(dataFileName, objectToBeSaved, false);
        }

        /// <summary>
        /// Saves the object.
        /// </summary>
        /// <param name="dataFileName">Name of the data file.</param>
        /// <param name="objectToBeSaved">The object to be saved.</param>
        public static void SaveObject(string dataFileName, object objectToBeSaved, bool suppressExceptions)
        {
            try
            {
                using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // CreateDirectory does not fail when the directory already exists, so it is
                    // safe to call on every save.
                    file.CreateDirectory(Information.CleanedAppName);

                    // Save to Isolated Storage
                    // Verify the data folder exists
                    String dataFolderName = Path.Combine(Information.CleanedAppName, dataResource.dataFolderName);

                    if (!file.DirectoryExists(dataFolderName))
                    {
                        file.CreateDirectory(dataFolderName);
                    }

                    // Say we want to save our file to a particular directory
                    String fileName = Path.Combine(dataFolderName, dataFileName);

                    // Test whether or not the file has already been saved by searching the directory structure for it
                    if (file.FileExists(fileName))
                    {
                        // The file exists, we need to delete it first
                        file.DeleteFile(fileName);
                    }

                    //Create a new isolated storage file stream object writing back to the file
                    // using FileMode.Create instead of CreateNew as it will raise an Exception if the file already exists
                    using (IsolatedStorageFileStream isoFileStream = file.OpenFile(fileName, FileMode.Create))
                    {
                        // Get a Serializer object to prepare for serializing complex object types
                        // that can't be directly written into Isolated Storage
                        DataContractSerializer serializer = new DataContractSerializer(typeof(object), SavedObjectSettings);

                        // We then write the object, saving the file
                        serializer.WriteObject(isoFileStream, objectToBeSaved);
                    }
                }
            }
            catch (IsolatedStorageException ex)
            {
                if (!suppressExceptions) throw ex;
            }
       }

        /// <summary>
        /// Serializer settings for SaveObject and GetSavedObject, whose files hold any object.
        /// </summary>
        private static readonly DataContractSerializerSettings SavedObjectSettings = new DataContractSerializerSettings { DataContractResolver = new SavedTypeResolver() };

        /// <summary>
        /// Names a type that the serializer does not know by its full name and assembly, so that
        /// an object of the app's own type is saved and read back.
        /// </summary>
        private class SavedTypeResolver : DataContractResolver
        {
            public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
            {
                if (knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
                {
                    return true;
                }

                XmlDictionary names = new XmlDictionary();
                typeName = names.Add(XmlConvert.EncodeLocalName(type.FullName));
                typeNamespace = names.Add(type.Assembly.FullName);
                return true;
            }

            public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
            {
                return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null)
                    ?? Type.GetType(XmlConvert.DecodeName(typeName) + ", " + typeNamespace);
            }
        }



        /// <summary>
        /// Deletes the offline data.
        /// </summary>
        /// <param name="dataFileName">Name of the data file.</param>
        /// <param name="suppressExceptions">if set to <c>true</c> [suppress exceptions].</param>
        public static void DeleteOfflineData(string dataFileName, bool suppressExceptions)
        {
            try
            {
                using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    string dataFolderName = Path.Combine(Information.CleanedAppName, dataResource.dataFolderName);

                    string fileName = Path.Combine(dataFolderName, dataFileName);

                    // Test whether or not the file has already been saved by searching the directory structure for it
                    if (file.FileExists(fileName))
                    {
                        // The file exists, delete it
                        file.DeleteFile(fileName);
                    }
                }
            }
            catch (IsolatedStorageException ex)
            {
                if (!suppressExceptions) throw ex;
            }
        }

        /// <summary>
        /// A named mutex that serializes reads in GetSavedData. The save methods do not acquire it.
        /// </summary>
        private static Mutex Mutex = new Mutex(false, "IDAForCC");

        /// <summary>
        /// Retrieves the saved data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataFileName">Name of the data file.</param>
        /// <returns></returns>
        public static T GetSavedData<T>(string dataStoreName, string dataFileName)
            where T: new()
        {
            return GetSavedData<T>(dataStoreName, dataResource.dataFolderName, dataFileName);
        }

        /// <summary>
        /// Retrieves the saved data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataFileName">Name of the data file.</param>
        /// <returns></returns>
        public static T GetSavedData<T>(string dataStoreName, string dataFolderName, string dataFileName)
            where T : new()
        {
            // The mutex is taken before the try block, and the finally releases it on every path
            // after that point.
            Mutex.WaitOne();
            T recordedItems = new T();
            try
            {
                // Get the data file from file storage

                using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    string directoryPath = Path.Combine(dataStoreName, dataFolderName);
                    string filePath = Path.Combine(directoryPath, dataFileName);

                    if (file.FileExists(filePath))
                    {
                        // Load from Isolated Storage file
                        try
                        {
                            using (IsolatedStorageFileStream isoFileStream = file.OpenFile(filePath, System.IO.FileMode.Open))
                            {
                                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                                recordedItems = (T)serializer.ReadObject(isoFileStream);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A corrupt or unreadable file gives a fresh new T instead of an
                            // exception. A missing file gives the same result.
                            recordedItems = new T();
                        }
                    }
                }
            }
            catch (IsolatedStorageException ex)
            {
            }
            finally 
            { 
                Mutex.ReleaseMutex(); 
            }

            return recordedItems;
        }

        /// <summary>
        /// Saves the offline data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="recordedItems">The recorded items.</param>
        /// <param name="dataFileName">Name of the data file.</param>
        public static void SaveOfflineData<T>(T recordedItems, string dataStoreName, string dataFileName)
        {
            SaveOfflineData<T>(recordedItems, dataStoreName, dataResource.dataFolderName, dataFileName);
        }

        /// <summary>
        /// Saves the offline data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objectToSave">The object to save.</param>
        /// <param name="dataFileName">Name of the data file.</param>
        public static void SaveOfflineData<T>(T objectToSave, string dataStoreName, string dataFolderName, string dataFileName)
        {
            // Create cached data file
            try
            {
                using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // Create the Directory
                    file.CreateDirectory(dataStoreName);

                    // Save to Isolated Storage

                    // Verify the data folder exists
                    string dataFolderNameToSave = Path.Combine(dataStoreName, dataFolderName);

                    if (!file.DirectoryExists(dataFolderNameToSave))
                    {
                        file.CreateDirectory(dataFolderNameToSave);
                    }

                    // Say we want to save our file to a particular directory
                    string fileName = Path.Combine(dataFolderNameToSave, dataFileName);

                    // Test whether or not the file has already been saved by searching the directory structure for it
                    if (file.FileExists(fileName))
                    {
                        // The file exists, we need to delete it first
                        file.DeleteFile(fileName);
                    }

                    // The using block closes the stream even if WriteObject throws.
                    using (IsolatedStorageFileStream isoFileStream = file.OpenFile(fileName, FileMode.Create))
                    {
                        // Get a Serializer object to prepare for serializing complex object types
                        // that can't be directly written into Isolated Storage
                        DataContractSerializer serializer = new DataContractSerializer(typeof(T));

                        // We then write the object, saving the file
                        serializer.WriteObject(isoFileStream, objectToSave);
                    }
                }
            }
            catch (IsolatedStorageException ex)
            {
            }
        }



        /// <summary>
        /// Setting class - a typed value kept in the application settings
        /// </summary>
        public class Setting<T>
        {
            private string name;
            private T value;
            private T defaultValue;
            private bool hasValue;

            public Setting(string name, T defaultValue)
            {
                this.name = name;
                this.defaultValue = defaultValue;
            }

            public T Value
            {
                get
                {
                    if (!hasValue)
                    {
                        // The default is written into the settings but not saved. It persists only
                        // if the settings are saved later.
                        if (!IsolatedStorageSettings.ApplicationSettings.TryGetValue<T>(name, out value))
                        {
                            value = defaultValue;
                            IsolatedStorageSettings.ApplicationSettings[name] = value;
                        }

                        hasValue = true;
                    }

                    return value;
                }

                set
                {
                    // The setter updates the in-memory settings and the cache, but does not call
                    // Save.
                    IsolatedStorageSettings.ApplicationSettings[name] = value;
                    this.value = value;
                    hasValue = true;
                }
            }

            public T DefaultValue
            {
                get
                {
                    return defaultValue;
                }
            }

            public void ForceRefresh()
            {
                // This drops only the cached value. The next read fetches it again from
                // ApplicationSettings.
                hasValue = false;
            }
        }
    }
}
