/*
 * Selects whether a run encrypts or decrypts the chosen file.
 */
namespace Mega_Encryption
{
    enum Encryption_State
    {
        Encrypt,
        Decrypt
    }
}
