namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Used when saved game function called. This routine encrypts
    /// the byte array when true and decrypts the data when false.
    /// Note that the function signature does not depend on a specifc
    /// encryption/decryption technique so you may use any approach.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
