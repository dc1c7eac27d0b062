/*
 * Contract for loaders that read data from a stream with a language string or from a path, and
 * write it out to a path.
 */
using System.IO;
 
namespace ReaL
{
    public interface ILoader
    {
        void   Init();
        void ReadFile(Stream stream, string language);
        void ExcelLoad(string path);
        void CheckReplaceFile(string tempFileName, string fileName);
        string GetFileName();
        void WriteFile(string path);    }
}
