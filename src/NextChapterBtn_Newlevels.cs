/*
 * Switches the level-select view between chapters. The chapter index lives in GameController; it
 * is advanced with wrap-around and saved. SetChapter shows only that chapter's object, points the
 * ScrollRect at its content, flips two Animator bools and sets the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextChapterBtn_Newlevels : MonoBehaviour
{

    [SerializeField]
    private RectTransform[] chapters;
    [SerializeField]
    private GameObject[] chapterGo;
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Text txtChapter;
    private ScrollRect scrollRect;
    private string[] msgChapter = new string[] {"CHAPTER 1", "CHAPTER 2","CHAPTER 3", "CHAPTER 4"};
    public void Awake()
    {
        scrollRect = GetComponent<ScrollRect>();
        SetChapter();
    }

    public void NextChapterBtn()
    {
        GameController.instance.currentChapter++;
        // With four chapters, index 3 goes to 4, which equals Length, so it wraps to 0.
        if (GameController.instance.currentChapter == chapters.Length)
            GameController.instance.currentChapter = 0;
        GameController.instance.Save();
        SetChapter();
    }

    private void SetChapter()
    {
        for (int i = 0; i < chapters.Length; i++)
        {
            if (i != GameController.instance.currentChapter)
            {
                chapterGo[i].SetActive(false);
            }
            else
            {
                chapterGo[i].SetActive(true);
            }
        }
        scrollRect.content = chapters[GameController.instance.currentChapter];
        // Both bools are inverted on every call, including the first one from Awake.
        bool p1 = anim.GetBool("p1");
        bool p2 = anim.GetBool("p2");
        p1 = !p1;
        p2 = !p2;
        anim.SetBool("p1", p1);
        anim.SetBool("p2", p2);
        // msgChapter has four titles, so this needs currentChapter below 4.
        txtChapter.text = msgChapter[GameController.instance.currentChapter];
    }
}
