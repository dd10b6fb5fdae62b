/*
 * Declares an empty public Task class in the Tasks namespace.
 */
using System.Windows.Forms;

namespace Tasks
{
    public class Task
    {
    }
}
