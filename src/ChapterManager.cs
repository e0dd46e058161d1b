/*
 * Lazily creates and returns one shared ChapterManager instance, which holds no data of its own.
 */
using UnityEngine;

internal class ChapterManager {
    public static ChapterManager mChapterManager;

    private ChapterManager() {
    }

    public static ChapterManager GetInstance() {
        if (mChapterManager == null) {
            mChapterManager = new ChapterManager();
        }
        return mChapterManager;
    }
}
