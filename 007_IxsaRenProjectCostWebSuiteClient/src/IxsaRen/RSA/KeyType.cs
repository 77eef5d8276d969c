namespace IxsaRen.RSA
{
    /// <summary>
    /// The kind of RSA key a <see cref="RSACrypto"/> holds; it decides which direction Encryption uses.
    /// </summary>
    public enum KeyType
    {
        Invalid,
        Public,
        Private
    }
}
