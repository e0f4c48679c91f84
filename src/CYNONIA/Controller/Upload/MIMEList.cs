/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace CYNONIA.Controller.Upload
{
    public class MIMEList
    {
        public MIMEList()
        {
        }
    }
}
