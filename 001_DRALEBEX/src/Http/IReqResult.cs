/*
 * Request outcome callbacks, either as one interface with success and failure methods or as two
 * separate string delegates.
 */
namespace Http
{
    public interface IReqResult
    {
        void OnSuccess(string content);
        void OnFaild(string error);
    }

    public delegate void OnFailed(string error);

    public delegate void OnSuccess(string content);
}
