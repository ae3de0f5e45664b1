// Stand-in for the Polenter SharpSerializer library: saves an object graph with its types and
// reads it back. The work is handed to Newtonsoft.Json; the text is indented, one item a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Polenter.Serialization
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Classes marked [Serializable] (the game's save types) are written field by field, private
    /// fields included, and read back the same way, so values kept behind properties return as
    /// they were. Type names are recorded where the declared type does not tell the actual one,
    /// and only the game's own types and the framework's primitive and collection types are read.
    /// </summary>
    public class SharpSerializer
    {
        private static readonly UTF8Encoding Utf8 = new UTF8Encoding(false);

        private readonly JsonSerializer _serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            TypeNameHandling = TypeNameHandling.Auto,
            TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
            SerializationBinder = new SaveTypesBinder(),
            ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false }
        });

        public void Serialize(object data, Stream stream)
        {
            using (var writer = new StreamWriter(stream, Utf8, 1024, true))
            {
                // Declared as object, so the root's type is recorded too.
                _serializer.Serialize(writer, data, typeof(object));
            }
        }

        /// <summary>Throws when the stream holds no readable save.</summary>
        public object Deserialize(Stream stream)
        {
            using (var reader = new StreamReader(stream, Utf8, true, 1024, true))
            using (var jsonReader = new JsonTextReader(reader))
            {
                return _serializer.Deserialize(jsonReader, typeof(object));
            }
        }

        private class SaveTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                {
                    throw new JsonSerializationException("A save may not hold the type " + typeName + ".");
                }

                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }

                if (type.IsGenericType)
                {
                    foreach (var argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument)) return false;
                    }

                    type = type.GetGenericTypeDefinition();
                }

                if (type.Assembly == typeof(SharpSerializer).Assembly)
                {
                    return true;
                }

                if (type.Assembly == typeof(object).Assembly
                    && (type.IsPrimitive || type == typeof(string) || type == typeof(decimal)))
                {
                    return true;
                }

                return type.Namespace == "System.Collections.Generic"
                    && (type.Assembly == typeof(object).Assembly || type.Assembly == typeof(LinkedList<>).Assembly);
            }
        }
    }
}
