// Replacement of the outside library ServiceCore, written from its callers in MedStaff/src/ARM.
using System.Text;

namespace ServiceCore.IO
{
    /// <summary>
    /// Накапливает текст построчно; ToString возвращает весь текст.
    /// </summary>
    public class IndentedWriter
    {
        private readonly StringBuilder _builder = new StringBuilder();

        public void WriteLine(string text)
        {
            _builder.AppendLine(text);
        }

        public override string ToString()
        {
            return _builder.ToString();
        }
    }
}
