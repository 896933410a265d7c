using UnityEngine;

public static class Languages
{
    // the player's language
    public static SystemLanguage GetLanguage()
    {
        return Application.systemLanguage;
    }
}
