/// <summary>
/// Turns a licence code into a lowercase hexadecimal SHA-512 digest on request. Setting CreateHash
/// makes the next Update hash LicenseCode into ReturnedValue and clear the flag, so each request is
/// served once.
/// </summary>
[System.Serializable]
public class CreateHashedLicense : UnityEngine.MonoBehaviour {
    public string LicenseCode;
    
    public string ReturnedValue;
    
    public bool CreateHash;
    
    public CreateHashedLicense() {
        this.ReturnedValue = string.Empty;
    }
    
    public virtual new void Start() {
    }
    
    public virtual new void Update() {
        if (this.CreateHash) {
            this.ReturnedValue = this.HashLicense(this.LicenseCode);
            // Clearing the flag stops the hash from being recomputed every frame.
            this.CreateHash = false;
        }
    }
    
    /// <summary>
    /// Encodes the code as UTF-8, hashes it, and appends each of the 64 digest bytes as two
    /// lowercase hex digits, giving 128 characters; a byte 0x0A becomes "0a".
    /// </summary>
    public virtual new string HashLicense(string Code) {
        byte[] codeBytes = System.Text.Encoding.UTF8.GetBytes(Code);
        System.Security.Cryptography.SHA512Managed sHA512Managed = new System.Security.Cryptography.SHA512Managed();
        byte[] array = sHA512Managed.ComputeHash(codeBytes);
        string value = string.Empty;
        byte hashByte;
        for(int index=0, length=array.Length; index < length; ++index) {
            hashByte = array[index];
            value = Boo.Lang.Runtime.RuntimeServices.op_Addition(value, string.Format("{0:x2}", hashByte));
        }
        return value;
    }
    
    public virtual new void Main() {
    }
}
