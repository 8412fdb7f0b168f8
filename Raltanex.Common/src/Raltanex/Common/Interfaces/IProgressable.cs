/*
 * Contract for a progress display: Init takes a maximum and some text, PerformStep advances it,
 * and Cancel is a readable, writable flag.
 */
namespace Raltanex.Common.Interfaces
{
    public interface IProgressable
    {
        bool Cancel { get; set; }
        string Title { set; }
        string ProgressInfo { set; }
        void Init(int maximum, string progressInfo);
        void SetMax();
        void PerformStep();
        void StopAndClose();
    }
}
