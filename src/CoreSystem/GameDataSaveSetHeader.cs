/*
 * Serializable save header in which the serial and eq code are stored as encrypted bytes. Setters
 * turn a string into UTF-8 and encrypt it through BinaryLoad; getters decrypt and decode it.
 */
using System.Runtime.Serialization;
using System.Text;

namespace CoreSystem {
[System.Serializable]
[DataContract]
public class GameDataSaveSetHeader {
	[DataMember]
	public byte[] image;
	[DataMember]
	public UserSavedataAttach attache;
	[DataMember]
	public byte[] gameSeriale;
	[DataMember]
	public byte[] eqCode;
	[DataMember]
	public string productName;
	public GameDataSaveSetHeader() {
		image = null;
		attache = null;
		gameSeriale = null;
		eqCode = null;
		productName = string.Empty;
	}
	/// <summary>
	/// Gives each non-null byte array a new buffer, so the copy never shares arrays with d. A null
	/// array stays null, and a null d gives the same state as the default constructor.
	/// </summary>
	public GameDataSaveSetHeader(GameDataSaveSetHeader d) {
		if (d != null) {
			if (d.image != null) {
				image = new byte[d.image.Length];
				System.Buffer.BlockCopy(d.image, 0, image, 0, d.image.Length);
			}
			attache = new UserSavedataAttach(d.attache);
			if (d.gameSeriale != null) {
				gameSeriale = new byte[d.gameSeriale.Length];
				System.Buffer.BlockCopy(d.gameSeriale, 0, gameSeriale, 0, d.gameSeriale.Length);
			}
			if (d.eqCode != null) {
				eqCode = new byte[d.eqCode.Length];
				System.Buffer.BlockCopy(d.eqCode, 0, eqCode, 0, d.eqCode.Length);
			}
			productName = d.productName;
		} else {
			image = null;
			attache = null;
			gameSeriale = null;
			eqCode = null;
			productName = string.Empty;
		}
	}
	/// <summary>
	/// The key is whatever productName holds at call time, so set productName before SetGameSeriale
	/// or SetEqCode and keep it unchanged until the matching Get call.
	/// </summary>
	public string Decrypt(byte[] b) {
		return (UTF8Encoding.UTF8.GetString(BinaryLoad.DecryptBytes(b,productName)));
	}
	public byte[] Encrypt(string s) {
		return (BinaryLoad.EncryptBytes(UTF8Encoding.UTF8.GetBytes(s), productName));
	}
	public string GetGameSeriale() {
		return Decrypt(gameSeriale);
	}
	public void SetGameSeriale(string s) {
		gameSeriale = Encrypt(s);
	}
	public string GetEqCode() {
		return Decrypt(eqCode);
	}
	public void SetEqCode(string s) {
		eqCode = Encrypt(s);
	}
}
}
