using Xunit;

public class RuleTests
{
    [Fact]
    public void NextCharacterIsTheLowestOrderAboveElseWrapsToTheLowest()
    {
        Play.Load(1);
        Assert.Equal("Warrior", Character.GetNextCharacter(null).name);
        Assert.Equal("Enemy 1", Character.GetNextCharacter(Play.Get("Warrior")).name);
        Assert.Equal("Warrior", Character.GetNextCharacter(Play.Get("Tank")).name);
    }
}
