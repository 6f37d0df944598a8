// GameManagerInterface against the game server stand-in, and the platform callbacks.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The coroutines call back by method name, and "Done" is passed as that name.
/// </summary>
public class OnlineCaller : MonoBehaviour
{
	public int calls;

	void Done ()
	{
		calls++;
	}
}

public class OnlineTests : IDisposable
{
	/// <summary>
	/// The server knows one good code, ABC123, which is worth good id 7.
	/// </summary>
	GameServer server = new GameServer (0, "ABC123=7");
	OnlineCaller caller;

	public OnlineTests ()
	{
		Behind.Managers ();
		// Every WWW POST goes to this server. Dispose puts back the environment value so other
		// tests see what they would have seen.
		WWW.serverOverride = server.Url;
		// These statics survive between tests, so each test starts with them cleared.
		GameManagerInterface.session = null;
		GameManagerInterface.good_id = null;
		caller = new GameObject ("Caller").AddComponent<OnlineCaller> ();
	}

	public void Dispose ()
	{
		WWW.serverOverride = Environment.GetEnvironmentVariable ("GAME_SERVER_URL");
		server.Dispose ();
	}

	// Runs the coroutine on the caller until it calls back.
	void Run (System.Collections.IEnumerator call)
	{
		// The WWW request finishes on a worker task, so frames must keep running until the
		// coroutine sees it done. That is at most 500 × 10 ms, about 5 s. Exactly one callback is
		// expected.
		int before = caller.calls;
		caller.StartCoroutine (call);
		for (int i = 0; i < 500 && caller.calls == before; i++) {
			Engine.Frame ();
			Thread.Sleep (10);
		}
		Assert.Equal (before + 1, caller.calls);
	}

	[Fact]
	public void LoginSetsSessionAndPlayer ()
	{
		Run (GameR.gameManagerInterface.loginByDevNo (1, "device-1", 0, 3, "Sniper", caller.gameObject, "Done"));

		Assert.False (string.IsNullOrEmpty (GameManagerInterface.session));
		Assert.Equal (0, GameManagerInterface.ret);
		PlayerR p = PlayerRManager.player;
		Assert.Matches ("^[0-9]+$", p.pid);
		Assert.Equal ("Sniper", p.name);
		Assert.Equal (3, p.head);
		Assert.False (p.data);
	}

	[Fact]
	public void LoginWithEmptyDevnLeavesSessionNull ()
	{
		// An empty device number gives ret 1, no session and no change to the player.
		Run (GameR.gameManagerInterface.loginByDevNo (1, "", 0, 3, "Sniper", caller.gameObject, "Done"));

		Assert.Null (GameManagerInterface.session);
		Assert.Equal (1, GameManagerInterface.ret);
		Assert.Equal ("", PlayerRManager.player.name);
	}

	[Fact]
	public void ExchangeGoodCodeGivesGoodIdOnce ()
	{
		Run (GameR.gameManagerInterface.exchangeGood ("ABC123", 1, caller.gameObject, "Done"));
		Assert.Equal ("7", GameManagerInterface.good_id);

		// The same code a second time gives no good id and ret 1: each code pays once.
		Run (GameR.gameManagerInterface.exchangeGood ("ABC123", 1, caller.gameObject, "Done"));
		Assert.Null (GameManagerInterface.good_id);
		Assert.Equal (1, GameManagerInterface.ret);
	}

	[Fact]
	public void AddCoinsRaisesCoinsAndSaysSo ()
	{
		ShowMessage msg = new GameObject ("ShowMessage").AddComponent<ShowMessage> ();
		msg.guiText = new GameObject ("guiText").AddComponent<UILabel> ();
		msg.msgPanel = new GameObject ("msgPanel");
		msg.ta = new TweenAlpha[0];
		Store.storeScript = new GameObject ("Store").AddComponent<Store> ();
		Store.storeScript.coins = new GameObject ("coins").AddComponent<UILabel> ();
		Store.storeScript.medical = new GameObject ("medical").AddComponent<UILabel> ();
		int coins = PlayerRManager.player.coins;

		// AddCoins takes its amount as text. The message and the store label are set up above
		// because it updates both.
		new GameObject ("Games").AddComponent<GameR> ().AddCoins ("250");

		Assert.Equal (coins + 250, PlayerRManager.player.coins);
		Assert.Equal ("Got 250 Coins.", msg.guiText.text);
		Assert.Equal ("" + (coins + 250), Store.storeScript.coins.text);
	}

	[Fact]
	public void PayItemByAdsAddsCoinsAndIgnoresNonNumbers ()
	{
		Purchase purchase = new GameObject ("Purchase").AddComponent<Purchase> ();
		int coins = PlayerRManager.player.coins;

		purchase.PayItemByAds ("40");
		Assert.Equal (coins + 40, PlayerRManager.player.coins);

		// Text that is not a number leaves the coins unchanged.
		purchase.PayItemByAds ("forty");
		Assert.Equal (coins + 40, PlayerRManager.player.coins);
	}
}
