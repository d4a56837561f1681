namespace Loader.Model
{
    /// <summary>
    /// Called with the request's result (on the request's own thread, see HttpThread).
    /// </summary>
    public delegate void HttpHandler(HttpResult result);
}
