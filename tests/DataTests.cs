/*
 * Checks the library's Data helpers against the isolated store. The tests save and read back
 * settings and objects, compare a saved object's file length with Data.FileSize, and delete
 * offline data. They also read typed offline files, including missing and unreadable ones, and
 * check a typed setting that caches its value until refreshed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using Xunit;

namespace IxnoTro.WindowsPhone.Tests
{
    /// <summary>
    /// Settings and files in isolated storage. Names are new each run, as the store outlives it.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own 32-hex-digit key
        /// and the tests never share a setting or folder.
        /// </summary>
        private readonly string name = Guid.NewGuid().ToString("N");

        [Fact]
        public void SavedSettingIsReadBack()
        {
            Data.SaveSetting(name, 42);
            // A second save to the same key replaces the first, so 43 is read back; a key that was
            // never saved reads as null, not as an exception.
            Data.SaveSetting(name, 43);
            Assert.Equal(43, Data.GetSetting(name));
            Assert.Null(Data.GetSetting(name + "-missing"));
        }

        [Fact]
        public void SavedObjectIsReadBackWithItsFileSize()
        {
            Data.SaveObject(name, "saved text");
            Assert.Equal("saved text", Data.GetSavedObject(name));

            // The expected path is CleanedAppName/Data/<key>, and FileSize must equal that file's
            // length after the last SaveObject.
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var file = store.OpenFile(Path.Combine(Information.CleanedAppName, "Data", name), FileMode.Open))
            {
                Assert.Equal(file.Length, Data.FileSize);
            }

            Data.DeleteOfflineData(name, false);
            // After deletion the plain read gives a bare new object rather than null; passing true
            // makes the same read throw instead.
            Assert.Equal(typeof(object), Data.GetSavedObject(name).GetType());
            var noData = Assert.Throws<Exception>(() => Data.GetSavedObject(name, true));
            Assert.Equal("No data available.", noData.Message);
        }

        public class Place
        {
            public string Name { get; set; }
        }

        [Fact]
        public void SavedObjectOfTheAppsOwnTypeIsReadBack()
        {
            // A type declared by the test assembly itself must come back as that type, not only
            // framework types such as string.
            Data.SaveObject(name, new Place { Name = "Home" });
            Assert.Equal("Home", Assert.IsType<Place>(Data.GetSavedObject(name)).Name);
        }

        [Fact]
        public void OfflineDataIsReadBackAsItsType()
        {
            Data.SaveOfflineData(new List<string> { "a", "b" }, name, "items.xml");
            Assert.Equal(new[] { "a", "b" }, Data.GetSavedData<List<string>>(name, "items.xml"));
            // The same file name under a "Cache" folder that was never written gives an empty list
            // rather than null.
            Assert.Empty(Data.GetSavedData<List<string>>(name, "Cache", "items.xml"));
        }

        [Fact]
        public void UnreadableOfflineDataGivesANewObject()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Non-XML text is written at the Cache path so that reading it fails, and the read
                // must still give a new, empty list.
                store.CreateDirectory(Path.Combine(name, "Cache"));
                using (var writer = new StreamWriter(store.OpenFile(Path.Combine(name, "Cache", "items.xml"), FileMode.Create)))
                {
                    writer.Write("not xml");
                }
            }
            Assert.Empty(Data.GetSavedData<List<string>>(name, "Cache", "items.xml"));
        }

        [Fact]
        public void TypedSettingKeepsItsValueUntilRefreshed()
        {
            var setting = new Data.Setting<int>(name, 7);
            Assert.Equal(7, setting.Value);
            Assert.Equal(7, setting.DefaultValue);

            setting.Value = 9;
            // Setting Value writes straight through to IsolatedStorageSettings under the same key.
            Assert.Equal(9, IsolatedStorageSettings.ApplicationSettings[name]);

            // A change made behind the Setting's back is not seen (9 stays) until ForceRefresh
            // reloads it from the store (11).
            IsolatedStorageSettings.ApplicationSettings[name] = 11;
            Assert.Equal(9, setting.Value);
            setting.ForceRefresh();
            Assert.Equal(11, setting.Value);
        }
    }
}
