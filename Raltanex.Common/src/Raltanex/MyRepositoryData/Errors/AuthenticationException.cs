using System;

namespace Raltanex.MyRepositoryData.Errors
{
    /// <summary>
    /// A login refused for an unknown user name or a wrong password.
    /// </summary>
    [Serializable]
    public class AuthenticationException : Exception
    {
        public AuthenticationException()
            : base("The user name or the password is wrong.")
        {
        }
    }
}
