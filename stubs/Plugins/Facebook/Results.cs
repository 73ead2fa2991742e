// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the result interfaces and the one local result type.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    internal class LocalResult : ILoginResult, IGraphResult, IShareResult
    {
        public string Error { get; private set; }

        /// <summary>
        /// Never set in this stub, so it is always false; the SDK reports true when the user
        /// cancels.
        /// </summary>
        public bool Cancelled { get; private set; }

        public string RawResult { get; private set; }

        internal LocalResult(string rawResult, string error = null)
        {
            RawResult = rawResult;
            Error = error;
        }

        public override string ToString()
        {
            return "Facebook result: Error=" + Error + ", Cancelled=" + Cancelled + ", RawResult=" + RawResult;
        }
    }
}
