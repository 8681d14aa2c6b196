/*
 * Holds a single settable text value, which stays null until assigned.
 */
namespace SearchModule
{
    public class UserInput
    {
        public UserInput()
        {
        }

        public string Input { get; set; }
    }
}
