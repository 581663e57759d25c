namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A buffer encrypter.
    /// </summary>
    /// <returns>The encrypted or decrypted bytes depending on encrypt flag.</returns>
    /// <param name="encrypt">Encrypt flag.</param>
    /// <param name="data">Data to encrypt/decrypt.</param>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
