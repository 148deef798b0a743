/*
 * Deep-copies an object by writing it through BinaryFormatter into memory and reading it back, so
 * every type in its graph must be marked Serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class CloneObj {

    /// <summary>
    /// シリアライズを使ったディープコピー.
    /// </summary>
    /// <param name="source">コピー元</param>
    /// <returns>複製</returns>
    public static T CloneObject<T>(T source) {
        using (MemoryStream mem = new MemoryStream()) {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(mem, source);
            // Serialize leaves the stream at its end; without rewinding, Deserialize finds no data
            // and throws.
            mem.Position = 0;
            return (T)bf.Deserialize(mem);
        }
    }
}
