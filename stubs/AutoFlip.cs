// Stand-in for the page-curl book asset's AutoFlip: a book of PageCount pages that flips one page
// at a time, at once; CurrentPage says which page is open.
using UnityEngine;

public class AutoFlip : MonoBehaviour
{
    public int PageCount = 3;
    public int CurrentPage;

    public void FlipRightPage()
    {
        if (CurrentPage >= PageCount - 1)
            return;

        CurrentPage++;
    }

    public void FlipLeftPage()
    {
        if (CurrentPage <= 0)
            return;

        CurrentPage--;
    }
}
