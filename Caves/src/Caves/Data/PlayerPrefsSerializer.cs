/*
 * Stores objects in PlayerPrefs as JSON strings and reads them back, through one shared instance
 * that is created lazily and can also be replaced.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using UnityEngine;

namespace Caves.Data
{
    public class PlayerPrefsSerializer
    {
        private static PlayerPrefsSerializer _instance;
        public static PlayerPrefsSerializer I
        {
            get { return _instance ?? (_instance = new PlayerPrefsSerializer()); }
            set { _instance = value; }
        }

        public BinaryFormatter bf;

        private PlayerPrefsSerializer()
        {
            bf = new BinaryFormatter();    
        }
        
        public void Save(string prefKey, object serializableObject)
        {
            var data = JsonConvert.SerializeObject(serializableObject);

            PlayerPrefs.SetString(prefKey, data);
        }

        public T Load<T>(string prefKey)
        {
            // A missing key gives the type's default: null for arrays and classes, and DateTime's
            // default for dates.
            if (!PlayerPrefs.HasKey(prefKey))
            {
                return default(T);
            }
            
            var data = PlayerPrefs.GetString(prefKey);
            T obj;
            try
            {
                obj = JsonConvert.DeserializeObject<T>(data);
            }
            catch (JsonException)
            {
                return default(T);
            }

            return obj;
        }
    }    
}
