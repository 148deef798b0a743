/*
 * Static helpers that persist game data either as files under the per-user LocalApplicationData
 * folder or as PlayerPrefs strings, chosen by the shared PlayerPrefsMode flag. The same path
 * string serves as a file path or a PlayerPrefs key, so the flag must match between write and
 * read. Saves are Newtonsoft.Json text compressed with raw Deflate, optionally preceded by a
 * length-prefixed BinaryFormatter header that can be read on its own. That header is deserialized
 * through a binder that admits only listed types. DES and MD5 text helpers and Resources-based CSV
 * and TSV readers sit alongside.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;

namespace CoreSystem {
    public class BinaryLoad {
        static public bool IsDecrypt;				// 暗号化が必要か
        /// <summary>
        /// When true, every save, load, check and delete below targets PlayerPrefs with the path
        /// string as key instead of the file system; set it before computing paths and keep it
        /// unchanged between writing and reading.
        /// </summary>
        static public bool PlayerPrefsMode;

        /// <summary>
        /// ゲームリソースパス.
        /// </summary>
        static public string GameResourcePath { get{ return Path.GetDirectoryName( Application.dataPath ) + "/GameResource"; }}

        /// <summary>
        /// 非圧縮NPOT画像パス.
        /// </summary>
        static public string StreamingBundlesPath { get{ return Application.dataPath + "/StreamingBundles"; }}

        /// <summary>
        /// 画像パス.
        /// </summary>
        static public string ResourcesPath { get{ return Application.dataPath + "/Resources";}}

        /// <summary>
        /// データパス.
        /// </summary>
        static public string DataRoot { get{ return Application.streamingAssetsPath;}}

        /// <summary>
        /// ゲームデータパス.
        /// </summary>
        static public string StreamingBundles { get{ return Application.dataPath + "/StreamingBundles";}}

        /// <summary>
        /// セーブデータ削除.
        /// </summary>
        /// <param name="n">セーブスロットID</param>
        static public void DeleteSaveUser(int n) {

            // Resolves to a file path or a PlayerPrefs key, depending on PlayerPrefsMode at call
            // time.
            string loadpath = GetSaveUserPath(n);

            if(PlayerPrefsMode) {
                PlayerPrefs.DeleteKey(loadpath);
            } else
            if(File.Exists(loadpath)) {
                File.Delete(loadpath);
            }

            Debug.Log("DeleteSaveUser = "+ loadpath );
        }

        /// <summary>
        /// Initialization vector for EncryptText and DecryptText only; DES needs its UTF-8 bytes to
        /// be exactly 8 long.
        /// </summary>
        static string IV = "ninetail";
        /// <summary>
        /// Prefix for every PlayerPrefs key built here, in GetSavePath and in
        /// SetPlayerPrefs/GetPlayerPrefs; changing it leaves values stored under the old prefix
        /// unreachable.
        /// </summary>
        static public string PlayerPrefsToken = "garvazo_dorrezo_";

        static public string GetSaveUserPath(int na) {
            // The slot number fills the file-name pattern, and GetSavePath then turns the name
            // into a full file path or a prefixed PlayerPrefs key.
            return GetSavePath("userdata{0}.dat".Params(na));
        }

        static public string GetSavePath() {
            // With no file name, file mode yields the save directory itself, while PlayerPrefs
            // mode yields just the key prefix.
            return (GetSavePath(string.Empty));
        }

        static public string GetSavePath(string fn) {

            string rt = string.Empty;
            // Per-user folder LocalApplicationData/company/product/SaveDatas built from Unity's
            // company and product names; it is computed in both modes but discarded in PlayerPrefs
            // mode.
            rt = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/"+ Application.companyName + "/" + Application.productName +"/SaveDatas";

            if(PlayerPrefsMode) {
                // PlayerPrefs mode drops the directory: fn "userdata2.dat" becomes the key prefix
                // followed by "userdata2.dat".
                rt = PlayerPrefsToken + fn;
            } else {
                // An empty name leaves the directory path without a trailing slash.
                if (!string.IsNullOrEmpty (fn)) {
                    rt = rt + "/" + fn;
                }
            }


            return rt;
        }

        /// <summary>
        /// DataPathディレクトリ作って無いなら作る.
        /// </summary>
        static public void CreateSaveDirectory() {
            // Only file mode needs the folder; call this before any file write, since
            // File.WriteAllBytes does not create missing directories.
            if(!PlayerPrefsMode)
            if (!Directory.Exists(GetSavePath())) {
                Directory.CreateDirectory(GetSavePath());
            }
        }

        /// <summary>
        /// データ存在チェック.
        /// </summary>
        /// <param name="name">フルネーム</param>
        /// <returns>true:有効なデータ</returns>
        static public bool CheckData(string name) {

            Debug.Log("CheckData = " + name);

            // name must already be the full path or key from GetSavePath, not a bare file name.
            if(PlayerPrefsMode) {
                return PlayerPrefs.HasKey(name);
            }

            return File.Exists(name);
        }

        /// <summary>
        /// Written layout is a 4-byte header length, the BinaryFormatter header, then the
        /// Deflate-compressed UTF-8 JSON body. A 300-byte header and a 1000-byte body give 1304
        /// bytes with the body at offset 304. The length prefix lets ReadToJsonSaveHead read the
        /// header without inflating the body.
        /// </summary>
        static public void WriteToJsonSaveData( GameDataSaveSetHeader head, GameDataSaveSet obj, string path) {

            // ヘッダーOK
            byte[]   seri_byt = ObjectToBinary( head );
            // BitConverter on an int always gives 4 bytes, which is why the copy offsets below use
            // a literal 4.
            byte[]   size_byt = System.BitConverter.GetBytes(seri_byt.Length);

            // ボディOK
            string      json_txt = JsonConvert.SerializeObject( obj );
            byte[]      json_byt = Base64FromStringCompByte( Encoding.UTF8.GetBytes(json_txt) );

            // ヘッダーボディをバッファにコピー
            byte[]	lod_dat = new byte[size_byt.Length + seri_byt.Length + json_byt.Length];
                System.Buffer.BlockCopy (size_byt  , 0, lod_dat, 0                       , 4 );
            System.Buffer.BlockCopy (seri_byt  , 0, lod_dat, 4                       , seri_byt.Length );
            System.Buffer.BlockCopy (json_byt  , 0, lod_dat, 4 + seri_byt.Length     , json_byt.Length );

            if(PlayerPrefsMode) {
                // PlayerPrefs holds only strings, so the whole buffer is Base64-encoded;
                // Convert.FromBase64String ignores the inserted line breaks on read.
                string s = System.Convert.ToBase64String(lod_dat, Base64FormattingOptions.InsertLineBreaks);
                PlayerPrefs.SetString( path , s);
                // Flushes PlayerPrefs to disk now rather than waiting for application quit.
                PlayerPrefs.Save();
                Debug.Log("WriteToJsonSave.PlayerPrefs = " + path );

            } else {

                // Overwrites any existing file; the save directory must already exist (see
                // CreateSaveDirectory).
                File.WriteAllBytes( path, lod_dat );
                Debug.Log("WriteToJsonSave = " + path );
            }
        }

        /// <summary>
        /// Writes only compressed JSON with no length prefix or header, so read it back with
        /// ReadToJsonSave, not ReadToJsonSaveData or ReadToJsonSaveHead.
        /// </summary>
        static public void WriteToJsonSave( object obj, string path) {

            string      json_txt = JsonConvert.SerializeObject( obj );
            byte[]      json_byt = Base64FromStringCompByte( Encoding.UTF8.GetBytes(json_txt) );

            if(PlayerPrefsMode) {
                string s = System.Convert.ToBase64String(json_byt, Base64FormattingOptions.InsertLineBreaks);
                PlayerPrefs.SetString( path , s);
                PlayerPrefs.Save();
                Debug.Log("WriteToJsonSave.PlayerPrefs = " + path );

            } else {
                File.WriteAllBytes( path, json_byt );
                Debug.Log("WriteToJsonSave = " + path );
            }
        }

        /// <summary>
        /// Reads only the length prefix and the header bytes, leaving the JSON body untouched.
        /// </summary>
        static public GameDataSaveSetHeader ReadToJsonSaveHead( string path ) {

            GameDataSaveSetHeader   head = null;
            byte[]	lod_dat;
            int		ser_len = 0;

            if(PlayerPrefsMode) {
                // The whole stored string is decoded before the header is sliced out; a missing
                // key gives an empty string, and the following ToInt32 then throws.
                byte[]    lod_bmp = System.Convert.FromBase64String( PlayerPrefs.GetString(path) );
                ser_len = System.BitConverter.ToInt32(lod_bmp, 0);
                lod_dat = new byte[ser_len];
                System.Buffer.BlockCopy(lod_bmp, 4, lod_dat, 0, ser_len );
                Debug.Log("ReadToJsonSaveHead.PlayerPrefs = " + path );

            } else {
                using( FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read) ) {
                using( BinaryReader r = new BinaryReader( fs ) ) {
                    // File mode reads only 4 + ser_len bytes from the start of the file.
                    ser_len = r.ReadInt32(); // シリアライズデータ
                    lod_dat = r.ReadBytes(ser_len);
                }}
                Debug.Log("ReadToJsonSaveHead = " + path );
            }

            // Deserializes through SaveDataBinder with the header type as root, so a stream naming
            // other types throws SerializationException.
            head = BinaryToObject<GameDataSaveSetHeader>(lod_dat);
            Debug.LogFormat("Read = {0} -> {1}", ser_len, head);

            return head;
        }

        static public GameDataSaveSet ReadToJsonSaveData (string path) {

            GameDataSaveSet 	obj = null;
            byte[]	lod_dat;

            if(PlayerPrefsMode) {
                lod_dat = System.Convert.FromBase64String( PlayerPrefs.GetString(path) );
                Debug.Log("ReadToJsonSaveData.PlayerPrefs = " + path );

            } else {
                lod_dat = File.ReadAllBytes( path );
                Debug.Log("ReadToJsonSaveData = " + path );
            }

            // The body is what remains after the prefix and header: 1304 bytes in total with a
            // 300-byte header leaves 1304 - 300 - 4 = 1000 bytes, starting at offset 304.
            int     ser_len = System.BitConverter.ToInt32(lod_dat, 0);
            int     siz_len = lod_dat.Length - ser_len - 4;

            byte[]	json_dat = new byte[siz_len];
            System.Buffer.BlockCopy(lod_dat, ser_len+4, json_dat, 0, siz_len );


            // Inflates first, then decodes UTF-8, reversing the steps of WriteToJsonSaveData.
            string  txt = Encoding.UTF8.GetString(StringFromBase64CompByte(json_dat));
            // Replace makes JSON values replace objects and collections created by constructors
            // instead of merging into them, so a default-filled list is not appended to; Ignore
            // skips JSON properties with no matching member instead of throwing.
            JsonSerializerSettings  setting = new JsonSerializerSettings() { ObjectCreationHandling = ObjectCreationHandling.Replace, MissingMemberHandling = MissingMemberHandling.Ignore };	// 今の値は上書きしない
            obj = JsonConvert.DeserializeObject<GameDataSaveSet>(txt, setting );

            return obj;
        }

        /// <summary>
        /// Counterpart of WriteToJsonSave: the entire stored content is compressed JSON with no
        /// prefix.
        /// </summary>
        static public T ReadToJsonSave<T>( string path ) {

            T obj = default(T);

            byte[]	lod_dat;
            if(PlayerPrefsMode) {
                lod_dat = System.Convert.FromBase64String( PlayerPrefs.GetString(path) );
                Debug.Log("ReadToJsonSave.PlayerPrefs = " + path );

            } else {
                lod_dat = File.ReadAllBytes( path );
                Debug.Log("ReadToJsonSave = " + path );
            }

            string  txt = Encoding.UTF8.GetString(StringFromBase64CompByte(lod_dat));
            JsonSerializerSettings  setting = new JsonSerializerSettings() { ObjectCreationHandling = ObjectCreationHandling.Replace, MissingMemberHandling = MissingMemberHandling.Ignore };	// 今の値は上書きしない
            obj = JsonConvert.DeserializeObject<T>(txt, setting );

            return obj;
        }

        static public T OldReadToJsonSave<T>( string path, bool b) {

            T obj = default(T);

            return obj;
        }


        /// <summary>
        /// Writes plain uncompressed UTF-8 JSON, always to the file system whatever PlayerPrefsMode
        /// says.
        /// </summary>
        static public void WriteToJsonByte(object obj, string path) {

            string      json_txt = JsonConvert.SerializeObject( obj );
            byte[]      json_byt = Encoding.UTF8.GetBytes(json_txt);

            File.WriteAllBytes( path, json_byt );
            Debug.Log("WriteToJsonByte= " + path );
        }

        /// <summary>
        /// Reads files written by WriteToJsonByte; a compressed save would not parse here.
        /// </summary>
        static public T ReadToJsonByte<T>( string path) {

            T obj = default(T);

            byte[] json_byt = File.ReadAllBytes(path);
            string  txt = Encoding.UTF8.GetString(json_byt);
            JsonSerializerSettings  setting = new JsonSerializerSettings() { ObjectCreationHandling = ObjectCreationHandling.Replace, MissingMemberHandling = MissingMemberHandling.Ignore };	// 今の値は上書きしない
            obj = JsonConvert.DeserializeObject<T>(txt, setting );


            Debug.Log("ReadToJsonByte= " + path );

            return obj;
        }

        /// <summary>
        /// Expects raw UTF-8 JSON bytes; no decompression is applied.
        /// </summary>
        static public T JsonToObject<T>(byte[] dat) {
            string  txt = Encoding.UTF8.GetString(dat);
            JsonSerializerSettings  setting = new JsonSerializerSettings() { ObjectCreationHandling = ObjectCreationHandling.Replace, MissingMemberHandling = MissingMemberHandling.Ignore };	// 今の値は上書きしない
            T obj = JsonConvert.DeserializeObject<T>(txt, setting );

            Debug.Log("JsonToObject= " + obj );

            return obj;
        }

        static public T JsonToObject<T>(string json) {

            JsonSerializerSettings  setting = new JsonSerializerSettings() { ObjectCreationHandling = ObjectCreationHandling.Replace, MissingMemberHandling = MissingMemberHandling.Ignore };	// 今の値は上書きしない
            T obj = JsonConvert.DeserializeObject<T>(json, setting );

            return obj;
        }



        /// <summary>
        /// b true gives indented, multi-line output; false gives compact JSON.
        /// </summary>
        static public string ObjectToJson(object obj, bool b) {

            JsonSerializerSettings setting = new JsonSerializerSettings();
            if( b ) {
                setting.Formatting = Formatting.Indented;
            }

            string      json_txt = JsonConvert.SerializeObject(obj, setting);

            return json_txt;
        }

        /// <summary>
        /// Meant for bytes from ObjectToBinary; the root type T and its whole graph must pass
        /// SaveDataBinder.
        /// </summary>
        static public T BinaryToObject<T>( byte[] byt ) where T : class {

            object obj = null;

            using( MemoryStream mem = new MemoryStream(byt) ) {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveDataBinder(typeof(T));
                obj = bf.Deserialize( mem );
            }

            // A root object of another allowed type, such as another class from T's assembly,
            // yields null rather than an exception.
            return (obj as T);
        }

        /// <summary>
        /// BinaryFormatter asks BindToType for each type named in the stream before creating
        /// instances, so anything not allowed is rejected before it is built.
        /// </summary>
        private sealed class SaveDataBinder : SerializationBinder {
            readonly Type root;
            public SaveDataBinder(Type t) { root = t; }

            public override Type BindToType(string assemblyName, string typeName) {
                // Resolves the assembly-qualified name; a type that cannot be loaded comes back
                // null and is rejected as well.
                Type t = Type.GetType(typeName + ", " + assemblyName);
                if (t == null || !IsAllowed(t)) {
                    throw new SerializationException("Unexpected type: " + typeName);
                }
                return t;
            }

            bool IsAllowed(Type t) {
                if (t.IsArray) {
                    // Arrays are judged by their element type, so int[][] reduces to int.
                    return IsAllowed(t.GetElementType());
                }
                Assembly core = typeof(object).Assembly;
                // Types from root's own assembly are allowed, except when root itself is a
                // core-library type, so that a root of string does not admit the whole core
                // library.
                bool ownAsm = (t.Assembly == root.Assembly && root.Assembly != core);
                if (t.IsGenericType) {
                    Type def = t.GetGenericTypeDefinition();
                    // Generic types pass if they come from root's assembly or are core
                    // System.Collections.Generic definitions such as List<> or Dictionary<,>, and
                    // each type argument must pass too, e.g. Dictionary<string, int[]>.
                    if (!ownAsm && !(def.Assembly == core && def.Namespace == "System.Collections.Generic")) {
                        return false;
                    }
                    return t.GetGenericArguments().All(IsAllowed);
                }
                // Non-generic types allowed: root, types in root's assembly, primitives, any enum,
                // string, decimal, DateTime, TimeSpan and Guid.
                return t == root || ownAsm || t.IsPrimitive || t.IsEnum || t == typeof(string)
                    || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(Guid);
            }
        }

        static public byte[] ObjectToBinary(object obj) {
            byte[]	byt = null;

            using( MemoryStream mem = new MemoryStream() ) {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize( mem, obj );
                // ToArray copies only the written bytes, unlike GetBuffer, which can include
                // unused capacity.
                byt = mem.ToArray();
            }

            return byt;
        }

        /// <summary>
        /// Writes indented JSON to a file for inspection; the log shows only its character count.
        /// </summary>
        static public void DumpJson(object obj, string path) {

            JsonSerializerSettings   settings = new JsonSerializerSettings();
            settings.Formatting = Formatting.Indented;

            string jsonText = JsonConvert.SerializeObject(obj, settings);
            File.WriteAllText(path, jsonText);

            Debug.Log ("DumpJson= "+jsonText.Length);

        }

        public static void SetPlayerPrefs<T>(string name, T obj) where T : class {

            // Key is the shared prefix plus name, matching GetPlayerPrefs.
            string path = PlayerPrefsToken+name;
        
            // Stored as JSON, Deflate-compressed, then Base64-encoded with line breaks.
            string base64 = Base64FromStringComp( JsonConvert.SerializeObject( obj ) );
            PlayerPrefs.SetString(path, base64);
            PlayerPrefs.Save();

            Debug.Log("SetPlayerPrefs({0}) = {1}".Params(path, base64.Length));
        }

        public static T GetPlayerPrefs<T>(string name) where T : class {
            // Returns null when nothing usable is stored.
            return GetPlayerPrefs<T>(name, null);
        }
        public static T GetPlayerPrefs<T>(string name, T def) where T : class {

            string path = PlayerPrefsToken+name;

            T ret = def;
        
            // Returns def when the key is missing, the value is empty, or decoding or parsing
            // throws; the exception is logged, not rethrown.
            if(PlayerPrefs.HasKey(path)) {
                string base64 = PlayerPrefs.GetString(path);

                try {
                    // 一時的、たまに空で回ってるので・・・

                    if(base64.Length > 0) {
                        string temp = BinaryLoad.StringFromBase64Comp(base64);
                        ret = JsonConvert.DeserializeObject<T>(temp);
                        Debug.Log("GetPlayerPrefs({0}) = {1}".Params(path, base64.Length));
                    } else {
                        Debug.Log("GetPlayerPrefs({0}) = default!".Params(path));
                    }
                } catch(Exception e) {
                    Debug.Log("GetPlayerPrefs({0}) = default! {1}".Params(path, e));
                }
            }

            return ret;
        }


        /// <summary>
        /// DES with the UTF-8 key bytes, which must be 8 long, and the class IV, returning Base64;
        /// decrypt with DecryptText and the same key.
        /// </summary>
        static public string EncryptText(string text, string key){
            System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

            des.Key = Encoding.UTF8.GetBytes(key);
            des.IV = Encoding.UTF8.GetBytes(IV);

            byte[] encryptText = Encoding.UTF8.GetBytes(text);

            System.Security.Cryptography.ICryptoTransform encryptor = des.CreateEncryptor();
            byte[] bcrypt = encryptor.TransformFinalBlock(encryptText, 0, encryptText.Length);
            encryptor.Dispose();

            return System.Convert.ToBase64String(bcrypt);
        }

        /// <summary>
        /// Reverses EncryptText only when given the same key, since both take their IV from the
        /// same field.
        /// </summary>
        static public string DecryptText(string text, string key){
            System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

            des.Key = Encoding.UTF8.GetBytes(key);
            des.IV = Encoding.UTF8.GetBytes(IV);

            byte[] encryptText = System.Convert.FromBase64String(text);

            System.Security.Cryptography.ICryptoTransform decryptor = des.CreateDecryptor();
            byte[] decText = decryptor.TransformFinalBlock(encryptText, 0, encryptText.Length);
            decryptor.Dispose();

            return Encoding.UTF8.GetString(decText);
        }

        static public byte[] EncryptBytes(byte[] bcrypt, string key){
            System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

            des.Key = Encoding.UTF8.GetBytes(key);
            // The key bytes serve as both key and IV here, so the byte helpers do not interoperate
            // with the text helpers even for the same key.
            des.IV = Encoding.UTF8.GetBytes(key);

            System.Security.Cryptography.ICryptoTransform encryptor = des.CreateEncryptor();
            byte[] retExcrypt = encryptor.TransformFinalBlock(bcrypt, 0, bcrypt.Length);
            encryptor.Dispose();

            return retExcrypt;
        }

        static public byte[] DecryptBytes(byte[] byt, string key){
            System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

            des.Key = Encoding.UTF8.GetBytes(key);
            // Uses the same key-as-IV setup as EncryptBytes, which must have produced the input.
            des.IV = Encoding.UTF8.GetBytes(key);

            System.Security.Cryptography.ICryptoTransform decryptor = des.CreateDecryptor();
            byte[] retDecrypt = decryptor.TransformFinalBlock(byt, 0, byt.Length);
            decryptor.Dispose();

            return retDecrypt;
        }

        static public string MD5Text(string text){

            byte[] source = Encoding.UTF8.GetBytes(text);
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            byte[] bs = md5.ComputeHash(source);

            md5.Clear();

            // BitConverter gives uppercase pairs like "AB-CD-..."; lowering and removing the
            // dashes yields a 32-character lowercase hex string.
            return System.BitConverter.ToString(bs).ToLower().Replace("-", string.Empty);
        }

        /// <summary>
        /// Raw Deflate compression with no Base64 step and no zlib header; the result goes to
        /// StringFromBase64CompByte for reversal or to a Base64 encoder.
        /// </summary>
        static public byte[] Base64FromStringCompByte( byte[] source) {

            byte[] retCompress;
            using (var output = new MemoryStream()){
                // leaveOpen true keeps output usable after the compressor is disposed; disposing
                // flushes the final block, so ToArray must come after the inner using.
                using (var compressStream = new Ionic.Zlib.DeflateStream(output, Ionic.Zlib.CompressionMode.Compress, true)){
                    compressStream.Write(source, 0, source.Length);
                }

                retCompress = output.ToArray();
            }

            Debug.Log("Base64FromStringCompByte {0} -> {1}".Params(source.Length, retCompress.Length));
            return retCompress;
        }

        static public string Base64FromStringComp( string text) {

            byte[] source = Base64FromStringCompByte( Encoding.UTF8.GetBytes(text) );

            string retText = System.Convert.ToBase64String(source, Base64FormattingOptions.InsertLineBreaks);

            return retText;
        }

        static private byte[] StringFromBase64CompByte(byte[] source) {

            byte[] retRaw; 
            {
                using (var input = new MemoryStream(source))
                using (var rawStream = new MemoryStream()) {
                    using (var compressStream = new Ionic.Zlib.DeflateStream(input, Ionic.Zlib.CompressionMode.Decompress)) {
                        while (true) {
                            // Inflates one byte at a time until ReadByte returns -1 at end of
                            // stream.
                            int data = compressStream.ReadByte();

                            // EOF
                            if (data == -1) {
                                break;
                            }

                            rawStream.WriteByte((byte)data);
                        }
                    }

                    retRaw    = rawStream.ToArray();
                }    
            }

            Debug.Log("StringFromBase64CompByte {0} -> {1}".Params(source.Length, retRaw.Length));
            return retRaw;
        }

        static public string StringFromBase64Comp(string text) {

            // Undoes Base64FromStringComp: Base64 decode, then inflate, then UTF-8 decode.
            byte[] source = System.Convert.FromBase64String( text );

            byte[] retRaw = StringFromBase64CompByte(source);

            return Encoding.UTF8.GetString(retRaw);
        }





        /// <summary>
        /// csv読み込み.
        /// </summary>
        /// <param name="fn">ファイル名</param>
        /// <param name="call">返却コールバック</param>
        static public void LoadCsv(string fn, Action<string[]> call) {

            Debug.Log("LoadCsv = " + fn);

            // fn is a path under a Resources folder without extension; a missing asset gives null,
            // and the next line throws NullReferenceException.
            TextAsset csv = Resources.Load<TextAsset>(fn);
            StringReader sr = new StringReader(csv.text);

            while (sr.Peek() != -1) {
                string line = sr.ReadLine();
                // Skips lines that begin with a comma or #; an empty line is not skipped and
                // reaches the callback as a single empty field. Fields are split at every comma,
                // including commas inside quotes.
                if ( (line.IndexOf(",") == 0) || (line.IndexOf("#") == 0) ) {
                    // 行頭コンマで無視する
                    // 行頭＃でもコメントなので無視する
                    continue;
                }

                string[] values = line.Split(',');
                call.Invoke(values);
            }
            
        }

        /// <summary>
        /// csv読み込み.
        /// </summary>
        /// <param name="fn">ファイル名</param>
        /// <param name="call">返却コールバック</param>
        static public void LoadCsv2(string fn, Action<string[]> call) {

            Debug.Log("LoadCsv = " + fn);

            TextAsset csv = Resources.Load<TextAsset>(fn);
            StringReader sr = new StringReader(csv.text);

            while (sr.Peek() != -1) {
                string line = sr.ReadLine();
                // Skips any line containing # anywhere, not only at its start, and splits the rest
                // with Split3 using comma and double quote.
                if ((line.IndexOf("#") == -1) ) {
                    //  行頭コンマでもデータ的には有りえる。。
                    //  自前でパースするしかない。。  
                    string[] values = line.Split3(',', '"', true);
                    call.Invoke(values);
                }
            }
        }

        /// <summary>
        /// csv読み込み.
        /// </summary>
        /// <param name="fn">ファイル名</param>
        /// <param name="call">返却コールバック</param>
        static public void LoadCsv3(string fn, Action<string[]> call) {

            Debug.Log("LoadCsv = " + fn);

            TextAsset csv = Resources.Load<TextAsset>(fn);
            StringReader sr = new StringReader(csv.text);

            while (sr.Peek() != -1) {
                string line = sr.ReadLine();
                // Uses the same # filter as LoadCsv2, but fields are separated by tabs.
                if ((line.IndexOf("#") == -1) ) {
                    //  TSVファイル
                    string[] values = line.Split('\t');
                    call.Invoke(values);
                }
            }
        }



    }
}
