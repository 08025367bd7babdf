using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Unpacks a zip into a directory on a worker thread, replacing files already there. isDone
    /// also turns true when the zip is broken, so a waiting caller never hangs.
    /// </summary>
    public class DirectoryUnzipper
    {
        private byte[] _bytes;
        private string _directory;
        private volatile bool _isDone;

        public bool isDone
        {
            get { return _isDone; }
        }

        public DirectoryUnzipper(byte[] bytes, string directory)
        {
            _bytes = bytes;
            _directory = directory;
        }

        public void Start()
        {
            Task.Run(Unzip);
        }

        private void Unzip()
        {
            try
            {
                using (var stream = new MemoryStream(_bytes))
                {
                    ZipFile.ExtractToDirectory(stream, _directory, true);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                _bytes = null;
                _isDone = true;
            }
        }
    }
}
