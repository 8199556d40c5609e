using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using System;

namespace PrinoFen.Exceptions
{
    /// <summary>
    /// Представляет ошибку с получением ответа.
    /// </summary>
    public class ResponseException : Exception
    {
        /// <summary>
        /// Код ошибки.
        /// </summary>
        public ResponseError Error { get; }
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ResponseException"/>.
        /// </summary>
        /// <param name="error">Код ошибки.</param>
        public ResponseException(ResponseError error)
        {
            // No message goes to the base class, so Message holds the generic default text;
            // callers must read Error for the code.
            Error = error;
        }
    }
}
