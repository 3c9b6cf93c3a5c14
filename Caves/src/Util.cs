/*
 * Static helpers that build random numbers and strings from Unity's Random.value, plus shortcuts
 * that set visible on window elements and sprites.
 */
using UnityEngine;

public class Util{
    public Util(){
    }

    public static int randomInt(int maxNumber){
        // Scales and floors; for example, value 0.37 with maxNumber 10 gives 3.
        return (int)Mathf.Floor(Random.value * maxNumber);
    }

    public static string randomLetters(int leng = 1, string userAlphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ") {
        string randomLine = string.Empty;
        for(int i = 0; i < leng; i++)
            randomLine += userAlphabet[(int)(Random.value * userAlphabet.Length)];

        return randomLine;
    }

    public static string randomMail(int leng = 15, string userAlphabet = "abcdefghijklmnopqrstuvwxyz123456789") {
        string randomLine = string.Empty;
        for(int i = 0; i < leng; i++)
            randomLine += userAlphabet[(int)(Random.value * userAlphabet.Length)];

        return randomLine + "@random.com";
    }
    
    public static void setVisibleFalse(WindowElementBase child){
        child.visible = false;
    }

    public static void setVisibleFalse(FlxSprite child){
        child.visible = false;
    }

    public static void setVisibleTrue(WindowElementBase child){
        child.visible = true;
    }
}
