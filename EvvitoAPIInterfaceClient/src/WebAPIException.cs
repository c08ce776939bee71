namespace Evvito.API.Interface.Client
{
    using System;
    using System.Web.Http;

    /// <summary>
    /// A custom exception used by the Web API Client.
    /// </summary>
    public class WebAPIException : Exception
    {
        /// <summary>
        /// Gets error exception message
        /// </summary>
        public override string Message
        {
            get
            {
                // Exception.Message now reads from ErrorObject, so logging or ToString after
                // ErrorObject is set to null, or built with a null argument, throws
                // NullReferenceException.
                return this.ErrorObject.Message;
            }
        }

        /// <summary>
        /// Gets or sets error HTTP object
        /// </summary>
        /// <value>
        /// The error object.
        /// </value>
        public HttpError ErrorObject { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebAPIException" /> class.
        /// </summary>
        public WebAPIException()
        {
            // An empty HttpError keeps Message non-throwing for the parameterless constructor.
            this.ErrorObject = new HttpError();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebAPIException" /> class.
        /// </summary>
        /// <param name="_ErrorObject">The error object.</param>
        public WebAPIException(HttpError _ErrorObject)
        {
            // Stored as given, with no null check.
            this.ErrorObject = _ErrorObject;
        }
    }
}
