/*
 * Declares an empty internal class in the program's namespace, with no members.
 */
using System.Windows.Forms;

namespace AlraVio
{
    class Input
    {
    }
}
