// Stand-in for Boo.Lang's List<T> (the Boo runtime list that Unity shipped): an ordinary list.
namespace Boo.Lang
{
    public class List<T> : System.Collections.Generic.List<T>
    {
    }
}
