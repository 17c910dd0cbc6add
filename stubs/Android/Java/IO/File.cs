// Stand-in for Java.IO.File: a path.
namespace Java.IO
{
    /// <summary>
    /// Only holds the path.
    /// </summary>
    public class File
    {
        private readonly string _path;

        public File(string pathname)
        {
            _path = pathname;
        }

        public override string ToString()
        {
            return _path;
        }
    }
}
