namespace ValsaVik.RestApi
{
    using System;

    /// <summary>
    /// The content of an API token. TokenModule serializes it to JSON and encrypts it with
    /// Crypto.EncryptStringAES; BaseModule.DefaultHandler decrypts it and checks every field.
    /// </summary>
    public class Token
    {
        /// <summary>
        /// UTC time after which the token is refused.
        /// </summary>
        public DateTime ExpiresAt { get; set; }

        /// <summary>
        /// RestApiServer.MachineID of the server that issued the token; any other server refuses it.
        /// </summary>
        public string MachineID { get; set; }

        public Privileges Privileges { get; set; }
    }
}
