using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Licensing {
	/// <summary>
	/// Key is derived from passphrase and salt by PasswordDeriveBytes, then Rijndael CBC, output
	/// Base64. With default PKCS7 padding, 20 plaintext bytes become 32 cipher bytes, 44 Base64
	/// characters.
	/// </summary>
	public class RijndaelCipher {
		// PasswordDeriveBytes PasswordIterations can be from 1-n
		// KeySize can be 128, 192, or 256 (must be a multiple of 8)

		private string passPassPhrase;
		private string passSaltValue;
		private string passHashAlgorithm = "SHA1";
		private int passPasswordIterations = 2;
		/// <summary>
		/// ASCII bytes of this string become the IV, and the default 128-bit block needs exactly 16
		/// bytes, so 16 characters.
		/// </summary>
		private string passInitializationVector;			// very short and simple phrase
		/// <summary>
		/// Bits, divided by 8 for the byte count, so 256 gives a 32-byte key.
		/// </summary>
		private int passKeySize = 256;

		/// <summary>
		/// Passphrase, salt and IV stay null here and must be set through the properties first,
		/// because the ASCII conversions throw on null.
		/// </summary>
		public RijndaelCipher() {

		}

		/// <summary>
		/// Another instance built with the same six values decrypts what this one encrypts.
		/// </summary>
		public RijndaelCipher(
			string passPassPhrase,					// very long and secret phrase
			string passSaltValue,					// very long and simple phrase
			string passHashAlgorithm,				// typically SHA1 or MD5
			int passPasswordIterations,				// can be from 1-n
			string passInitializationVector,		// very short and simple phrase
			int passKeySize							// 128, 192, and 256
			) {
			this.passPassPhrase = passPassPhrase;
			this.passSaltValue = passSaltValue;
			this.passHashAlgorithm = passHashAlgorithm;
			this.passPasswordIterations = passPasswordIterations;
			this.passInitializationVector = passInitializationVector;
			this.passKeySize = passKeySize;
		}

		public string PassPhrase {
			get {
				return passPassPhrase;
			}
			set {
				passPassPhrase = value;
			}
		}

		public string SaltValue {
			get {
				return passSaltValue;
			}
			set {
				passSaltValue = value;
			}
		}

		public string HashAlgorithm {
			get {
				return passHashAlgorithm;
			}
			set {
				passHashAlgorithm = value;
			}
		}

		public int PasswordIterations {
			get {
				return passPasswordIterations;
			}
			set {
				passPasswordIterations = value;
			}
		}

		public string InitializationVector {
			get {
				return passInitializationVector;
			}
			set {
				passInitializationVector = value;
			}
		}

		public int KeySize {
			get {
				return passKeySize;
			}
			set {
				passKeySize = value;
			}
		}


		/// <summary>
		/// Encrypts a plain text string using a strong Rijndael cipher
		/// </summary>
		/// <param name="plainText">plain text string</param>
		/// <returns>encrypted text string</returns>
		public string Encrypt( string plainText ) {
			// Convert strings into byte arrays.
			// Let us assume that strings only contain ASCII codes.
			// If strings include Unicode characters, use Unicode, UTF7, or UTF8 
			// encoding.
			byte[] initializationVectorBytes = Encoding.ASCII.GetBytes( passInitializationVector );
			byte[] saltValueBytes = Encoding.ASCII.GetBytes( passSaltValue );

			// Convert our plaintext string into a byte array.
			// Let us assume that plaintext contains UTF8-encoded characters.
			byte[] plainTextBytes = Encoding.UTF8.GetBytes( plainText );

			// First, we must create a password, from which the key will be derived.
			// This password will be generated from the specified passphrase and 
			// salt value. The password will be created using the specified hash 
			// algorithm. Password creation can be done in several iterations.
			PasswordDeriveBytes password = new PasswordDeriveBytes(
								passPassPhrase,
								saltValueBytes,
								passHashAlgorithm,
								passPasswordIterations );

			// Use the password to generate pseudo-random bytes for the encryption
			// key. Specify the size of the key in bytes (instead of bits).
			byte[] keyBytes = password.GetBytes( passKeySize / 8 );

			// Create uninitialized Rijndael encryption object.
			RijndaelManaged symmetricKey = new RijndaelManaged();

			// It is reasonable to set encryption mode to Cipher Block Chaining
			// (CBC). Use default options for other symmetric key parameters.
			symmetricKey.Mode = CipherMode.CBC;

			// Generate encryptor from the existing key bytes and initialization 
			// vector. Key size will be defined based on the number of the key 
			// bytes.
			ICryptoTransform encryptor = symmetricKey.CreateEncryptor(
										 keyBytes,
										 initializationVectorBytes );

			// Define memory stream which will be used to hold encrypted data.
			MemoryStream memoryStream = new MemoryStream();

			// Define cryptographic stream (always use Write mode for encryption).
			CryptoStream cryptoStream = new CryptoStream( memoryStream,
									encryptor,
									CryptoStreamMode.Write );
			// Start encrypting.
			cryptoStream.Write( plainTextBytes, 0, plainTextBytes.Length );

			// Finish encrypting.
			cryptoStream.FlushFinalBlock();

			// Convert our encrypted data from a memory stream into a byte array.
			byte[] cipherTextBytes = memoryStream.ToArray();

			// Close both streams.
			memoryStream.Close();
			cryptoStream.Close();

			// Convert encrypted data into a base64-encoded string.
			string cipherText = Convert.ToBase64String( cipherTextBytes );

			// Return encrypted string.
			return cipherText;
		}


		/// <summary>
		/// Decrypts a cipher text string using a strong Rijndael cipher
		/// </summary>
		/// <param name="cipherText">encrypted text string</param>
		/// <returns>plain text string</returns>
		public string Decrypt( string cipherText ) {
			// Convert strings defining encryption key characteristics into byte
			// arrays. Let us assume that strings only contain ASCII codes.
			// If strings include Unicode characters, use Unicode, UTF7, or UTF8
			// encoding.
			byte[] initializationVectorBytes = Encoding.ASCII.GetBytes( passInitializationVector );
			// Every setting must equal the one used by Encrypt, otherwise the derived key differs
			// and padding removal throws CryptographicException.
			byte[] saltValueBytes = Encoding.ASCII.GetBytes( passSaltValue );

			// Convert our ciphertext into a byte array.
			byte[] cipherTextBytes = Convert.FromBase64String( cipherText );

			// First, we must create a password, from which the key will be
			// derived. This password will be generated from the specified
			// passphrase and salt value. The password will be created using
			// the specified hash algorithm. Password creation can be done in
			// several iterations.
			PasswordDeriveBytes password = new PasswordDeriveBytes(
											passPassPhrase,
											saltValueBytes,
											passHashAlgorithm,
											passPasswordIterations );

			// Use the password to generate pseudo-random bytes for the encryption
			// key. Specify the size of the key in bytes (instead of bits).
			byte[] keyBytes = password.GetBytes( passKeySize / 8 );

			// Create uninitialized Rijndael encryption object.
			RijndaelManaged symmetricKey = new RijndaelManaged();

			// It is reasonable to set encryption mode to Cipher Block Chaining
			// (CBC). Use default options for other symmetric key parameters.
			symmetricKey.Mode = CipherMode.CBC;

			// Generate decryptor from the existing key bytes and initialization
			// vector. Key size will be defined based on the number of the key
			// bytes.
			ICryptoTransform decryptor = symmetricKey.CreateDecryptor(
											 keyBytes,
											 initializationVectorBytes );

			// Define memory stream which will be used to hold encrypted data.
			MemoryStream memoryStream = new MemoryStream( cipherTextBytes );

			// Define cryptographic stream (always use Read mode for encryption).
			CryptoStream cryptoStream = new CryptoStream( memoryStream,
														  decryptor,
														  CryptoStreamMode.Read );

			// Since at this point we don't know what the size of decrypted data
			// will be, allocate the buffer long enough to hold ciphertext;
			// plaintext is never longer than ciphertext.
			byte[] plainTextBytes = new byte[cipherTextBytes.Length];

			// Start decrypting.
			int decryptedByteCount = cryptoStream.Read( plainTextBytes,
														0,
														plainTextBytes.Length );
			// Close both streams.
			memoryStream.Close();
			// Only decryptedByteCount bytes are converted below, so the unused tail of the
			// ciphertext-sized buffer never reaches the string.
			cryptoStream.Close();

			// Convert decrypted data into a string.
			// Let us assume that the original plaintext string was UTF8-encoded.
			string plainText = Encoding.UTF8.GetString( plainTextBytes,
														0,
														decryptedByteCount );

			// Return decrypted string.   
			return plainText;
		}
	}

}
