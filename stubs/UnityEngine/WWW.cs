// Stand-in for Unity's UnityEngine.WWW: a GET of an http(s) or file:// address, done in the
// background (HttpClient / the file system). A coroutine yielding it resumes once it is done; then
// text, bytes and error are set, and texture is a blank placeholder Texture2D (null after an error).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient mClient = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        private readonly string mUrl;
        private readonly CancellationTokenSource mCancel = new CancellationTokenSource();
        private volatile bool mDone;
        private byte[] mBytes = new byte[0];
        private string mError;
        private string mText;
        private Texture2D mTexture;

        public WWW(string url)
        {
            mUrl = url;
            Task.Run(Fetch);
        }

        public override bool keepWaiting
        {
            get { return !mDone; }
        }

        /// <summary>Null while running or after success; the reason after a failure.</summary>
        public string error
        {
            get { return mDone ? mError : null; }
        }

        public byte[] bytes
        {
            get { return mDone ? mBytes : new byte[0]; }
        }

        /// <summary>The body as UTF-8 text (without a byte order mark); empty while running.</summary>
        public string text
        {
            get
            {
                if (!mDone)
                {
                    return "";
                }
                if (mText == null)
                {
                    mText = Encoding.UTF8.GetString(mBytes).TrimStart('\uFEFF');
                }
                return mText;
            }
        }

        /// <summary>A placeholder texture once done without error (image data is not decoded), else null.</summary>
        public Texture2D texture
        {
            get
            {
                if (!mDone || mError != null)
                {
                    return null;
                }
                if (mTexture == null)
                {
                    mTexture = new Texture2D(8, 8);
                    mTexture.name = mUrl;
                }
                return mTexture;
            }
        }

        public void Dispose()
        {
            if (!mDone)
            {
                mCancel.Cancel();
            }
        }

        private async Task Fetch()
        {
            try
            {
                if (mUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = mUrl.Substring("file://".Length);
                    if (path.Length > 2 && path[0] == '/' && path[2] == ':')
                    {
                        path = path.Substring(1);
                    }
                    if (File.Exists(path))
                    {
                        mBytes = await File.ReadAllBytesAsync(path, mCancel.Token);
                    }
                    else
                    {
                        mError = "Couldn't open file " + path;
                    }
                }
                else if (mUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || mUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpResponseMessage response = await mClient.GetAsync(mUrl, mCancel.Token))
                    {
                        mBytes = await response.Content.ReadAsByteArrayAsync(mCancel.Token);
                        if (!response.IsSuccessStatusCode)
                        {
                            mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                else
                {
                    mError = "<url> malformed";
                }
            }
            catch (OperationCanceledException)
            {
                mError = mCancel.IsCancellationRequested ? "Aborted" : "Request timeout";
            }
            catch (HttpRequestException)
            {
                mError = "Cannot connect to destination host";
            }
            catch (Exception exception)
            {
                mError = exception.Message;
            }
            finally
            {
                mDone = true;
            }
        }
    }
}
