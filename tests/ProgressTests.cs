/*
 * Runs two tester scripts against the real save paths under the per-test data folder. ztester
 * writes, reads and deletes the unlocked-level file gameInfo.dat, and CurrenctTester changes the
 * coin balance, which must show up in PlayerPrefs.txt.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : SceneTest
{
    [Fact]
    public void UnlockListButtonsWriteReadAndClearTheSaveFile()
    {
        ztester tester = Obj<ztester>("Tester");
        tester.TTT = Obj<Text>("TTT");
        string file = Path.Combine(Application.persistentDataPath, "gameInfo.dat");

        tester.initi();
        Assert.Equal("1", tester.TTT.text);
        Assert.True(File.Exists(file));

        // After two adds the file holds { 1, 3 } rather than { 1, 2, 3 }, and getLevel prints each
        // entry after a space.
        tester.AddnewLevel();
        tester.AddnewLevel();
        tester.clearText();
        tester.getLevel();
        Assert.Equal(" 1 3", tester.TTT.text);
        Assert.Equal(new[] { 1, 3 }, new UnlockBinaryManager().Load());

        // Deleting the file sets the unlocked list back to just level 1.
        tester.delete();
        Assert.False(File.Exists(file));
        Assert.Equal(new[] { 1 }, UnlockLevelList.GetUnlockLevels());
    }

    [Fact]
    public void CoinButtonsChangeTheBalanceAndItPersists()
    {
        CurrenctTester tester = Obj<CurrenctTester>("Tester");
        tester.displayObj = Obj<Text>("Coins");
        Engine.Frame();
        Assert.Equal("0", tester.displayObj.text);

        tester.AddCoins(500);
        tester.DeductCoins(200);
        Assert.Equal("300", tester.displayObj.text);
        Assert.Contains("300", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
    }
}
