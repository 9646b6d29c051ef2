/*
 * Shows two Json.NET round trips of the same sample model: one as a JSON string, and one as BSON
 * bytes written by a BsonWriter over a MemoryStream and read back with a BsonReader. Each sample
 * builds an identical JNSimpleObjectModel, serializes it, deserializes it into a new instance and
 * logs one value to show the data survived.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RenleRa.Json.Examples
{
    public class JNSimpleObjectSample
    {
        public JNSimpleObjectSample()
        {

        }

        //Basic Serialization/Deserialization of a simple class
        public void Sample()
        {
            //Create our class to be serialized
            JNSimpleObjectModel myModel = new JNSimpleObjectModel
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int>
                {
                    4,
                    7,
                    25,
                    34
                },
                ObjectType = JNObjectType.BaseClass
            };
            //Serialize the object here, using the SerializeObject method
            string serializedString = JsonConvert.SerializeObject(myModel);
            //Deserialize the json string we created by turning it back into an object
            JNSimpleObjectModel desModel = JsonConvert.DeserializeObject<JNSimpleObjectModel>(serializedString);
            // Logs 4 because all four list elements survive the JSON round trip.
            Debug.Log(desModel.IntList.Count); //4
        }
    }

    public class JNBsonSample
    {
        public JNBsonSample()
        {

        }

        //Basic bson serialization/deserialization of a simple class
        public void Sample()
        {
            //Create our class to be serialized
            JNSimpleObjectModel myModel = new JNSimpleObjectModel
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int>
                {
                    4,
                    7,
                    25,
                    34
                },
                ObjectType = JNObjectType.BaseClass
            };

            //Open up our memorystream to save the bson data to
            byte[] result = new byte[0];
            // The bytes are taken only after the writer's using block ends, so the whole BSON
            // document has already been written to ms.
            using (MemoryStream ms = new MemoryStream())
            {
                //Open our BsonWriter to write bson to our memory stream
                using (BsonWriter writer = new BsonWriter(ms))
                {
                    //Create our json serializer
                    JsonSerializer serializer = new JsonSerializer();
                    //Serialize our object, saving the raw bytes to the memory stream
                    serializer.Serialize(writer, myModel);
                }
                //Get our raw bytes from the memory stream
                result = ms.ToArray();
                //This step is optional, but most binary data needs to be saved as a string.  
                //Convert binary serialized data to a readable string by converting it to base 64
                string strResult = Convert.ToBase64String(result);
                // Base64 turns the binary BSON into text that can be logged or stored as a string.
                Debug.Log(strResult);
            }

            //We now have a binary serialized object.  Lets deserialize it!
            JNSimpleObjectModel derModel;
            //Open another memory stream using our raw bytes
            using (MemoryStream ms = new MemoryStream(result))
            {
                //Create our bson reader using our memorystream
                using (BsonReader reader = new BsonReader(ms))
                {
                    // The root is an object, so the default reader settings are enough; a root
                    // array would need ReadRootValueAsArray on the reader.
                    JsonSerializer serializer = new JsonSerializer();
                    derModel = serializer.Deserialize<JNSimpleObjectModel>(reader);
                }
            }

            // Deserialize can return null, so the value is checked before logging.
            if(derModel != null)
            {
                Debug.Log(derModel.StringValue); //Simple Object
            }
            
        }
    }

    /// <summary>
    /// Json.NET uses the parameterless constructor to create instances and fills the public get/set
    /// properties by name.
    /// </summary>
    public class JNSimpleObjectModel
    {
        public JNSimpleObjectModel()
        {

        }

        public int IntValue { get; set; }
        public float FloatValue { get; set; }
        public string StringValue { get; set; }
        /// <summary>
        /// Left null when the JSON has no IntList entry, since the constructor doesn't create a
        /// list.
        /// </summary>
        public List<int> IntList { get; set; }
        /// <summary>
        /// Written as the enum's numeric value under default serializer settings.
        /// </summary>
        public JNObjectType ObjectType { get; set; }
    }

    //Simple inheritence for testing purposes
    public class JNSubClassModel : JNSimpleObjectModel
    {
        public JNSubClassModel()
        {

        }

        /// <summary>
        /// Json.NET serializes the runtime type, so this property is written even when the object
        /// is passed as a JNSimpleObjectModel.
        /// </summary>
        public string SubClassStringValue { get; set; }
    }

    public enum JNObjectType
    {
        BaseClass,
        SubClass
    }
}
