using System.Linq;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void ShopAndPlayOpenTheGameOnTheRoutePanelWithOnlyRouteZeroOpen()
	{
		Play.Fresh();
		Program.Run("click Shop", "click Play");
		Assert.True(Play.Shown("Routes"));
		var open = Enumerable.Range(0, 9).Select(i => Program.Find("Route" + i).GetComponent<Button>().interactable);
		Assert.Equal(new[] { true, false, false, false, false, false, false, false, false }, open);
	}
}
