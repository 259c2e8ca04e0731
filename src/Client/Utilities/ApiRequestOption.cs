/*
 * Holds one API target: a controller name, an action name and a request type, all fixed at
 * construction.
 */
namespace Client.Utilities
{
    public class ApiRequestOption
    {
        public ApiRequestOption(string controller, string action, RequestType requestType)
        {
            Controller = controller;
            Action = action;
            RequestType = requestType;
        }
        /// <summary>
        /// A controller-only target gets an empty action string rather than null.
        /// </summary>
        public ApiRequestOption(string controller, RequestType requestType) : this(controller, "", requestType)
        {

        }
        public string Controller { get; private set; }
        public string Action { get; private set; }
        public RequestType RequestType { get; private set; }
    }
}
