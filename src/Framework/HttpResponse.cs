namespace Framework
{
    /// <summary>
    /// error is null when the request succeeded.
    /// </summary>
    public class HttpResponse
    {
        public string error;
    }
}
