using System.Collections.Generic;
using Xunit;

public class HouseTests
{
	[Fact]
	public void TheStoryIsMarkedSeenAndItsStepsLeadToTheHouse ()
	{
		using (var host = new Host ()) {
			Saves.Write (host, new Dictionary<int, object> { { 4, 0 } });
			// The next button is locked for 4 s after each step: the quick second clicks do nothing.
			var output = host.Run ("wait 10; click 0 0; wait 5; click sm_start_buton; wait 7.5; "
				+ "click movie/button_next; wait 1; click movie/button_next; wait 4.5; click movie/button_next; wait 4.5; click movie/button_next; wait 1");
			Assert.Contains ("scene: story_scene", output);
			Assert.DoesNotContain ("house_loc_scene", output);
			Assert.Contains ("movie=\"1\"", Saves.Player (host));
			Assert.Contains ("scene: house_loc_scene", host.Run ("wait 10; click 0 0; wait 5; click sm_start_buton; wait 3; wait 4.5; click movie/button_next; wait 4.5; click movie/button_next; wait 4.5; click movie/button_next; wait 4.5; click movie/button_next; wait 3"));
		}
	}

	[Fact]
	public void SkippingTheStoryGoesToTheHouse ()
	{
		using (var host = new Host ()) {
			Saves.Write (host, new Dictionary<int, object> { { 4, 0 } });
			Assert.Contains ("scene: house_loc_scene", host.Run ("wait 10; click 0 0; wait 5; click sm_start_buton; wait 3; click movie/button_cancel; wait 3"));
		}
	}

	[Fact]
	public void BuyingAPartChargesItsPriceSavesItAndShowsItAfterARestart ()
	{
		using (var host = new Host ()) {
			Saves.Write (host);
			var output = host.Run (Saves.ToHouse + "; click buy_clock/move/element; wait 1; click buy_clock/move/small2; wait 1; click h_wantBuy_window/OK; wait 2; show h_menu_shop/pointsCount; "
				+ "click buy_column/move/element; wait 1; click buy_column/move/small3; wait 1; click h_wantBuy_window/Cancel; wait 2; show h_menu_shop/pointsCount");
			Assert.Equal (2, output.Split ("text \"4800\"").Length - 1);
			Assert.Contains ("clock1=\"2\" column1=\"0\"", Saves.Player (host));
			Assert.Contains ("allPoints=\"4800\"", Saves.Player (host));
			// A bought part's highlight is pulled in front (z -5) when the house loads.
			Assert.Matches (@"bright: position \([^)]*, -5\.0\)", host.Run (Saves.ToHouse + "; show buy_clock/move/bright"));
		}
	}

	[Fact]
	public void APartCostingMoreThanThePointsIsNotBought ()
	{
		using (var host = new Host ()) {
			Saves.Write (host, new Dictionary<int, object> { { 7, 150 } });
			var output = host.Run (Saves.ToHouse + "; click buy_clock/move/element; wait 1; click buy_clock/move/small2; wait 1; show h_wantBuy_window; show h_menu_shop/pointsCount");
			Assert.Contains ("text \"150\"", output);
			Assert.Contains ("clock1=\"0\"", Saves.Player (host));
		}
	}
}
