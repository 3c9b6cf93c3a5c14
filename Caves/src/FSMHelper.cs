/*
 * Static wrappers that forward skin and outfit changes to User.I and set Registry.I.isTutorial,
 * each with a single call.
 */
using Caves.src;

public static class FSMHelper
{
    public static void ChangeSkin(int skin)
    {
        User.I.changeSkin(skin);
    }

    public static void ChangeOutfit(int outfit)
    {
        User.I.changeOutfit(outfit);
    }

    public static void SetTutorial(bool isTutorial)
    {
        Registry.I.isTutorial = isTutorial;
    }
}
