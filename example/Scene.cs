/*
 * Builds the game's object tree under one inactive root and activates it at the end. Screen makes
 * each screen as a hidden child, and Add makes each part. Inside Add, the caller's setup runs,
 * Fill makes by reflection each still-empty public field of an engine type, and a wire step joins
 * parts that need them. Buttons and toggles get persistent listeners that call controller methods
 * or push screens on the navigation controller. Order matters: Navigation must exist before Screen
 * runs, and the loading and suggestion screens must exist before ShopItem.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as the engine would load it: every screen with its parts and fields, the
/// buttons the scene wires, the prefabs and the shop. Engine-type fields are made generically, each a
/// child named after its field; project references, array sizes and values are set by hand. The scene
/// is built inactive and activated at the end, so OnEnable sees its fields set.
/// </summary>
static class Scene
{
	/// <summary>
	/// Public so the console driver can read the navigation history, the hero and the background
	/// animator.
	/// </summary>
	public static UINavigationController Navigation;
	public static GameController Game;
	public static BackgroundView BackgroundView;

	/// <summary>
	/// Component types that Made adds to a new child. Fields of any other component type are left
	/// empty by Fill and are added by hand.
	/// </summary>
	static readonly Type[] madeTypes = { typeof(Text), typeof(Button), typeof(Image), typeof(RawImage), typeof(Toggle), typeof(ScrollRect), typeof(Animator), typeof(AudioSource) };

	/// <summary>
	/// Parent of every object the scene builds.
	/// </summary>
	static GameObject root;
	/// <summary>
	/// Read by ShopItem, so both must be set before the first shop item is built.
	/// </summary>
	static LoadingViewController loading;
	static SuggestItemDialogViewController suggestion;

	public static void Build()
	{
		root = new GameObject("Scene");
		// Inactive root, so no component runs OnEnable before its fields are set.
		root.SetActive(false);
		GameObject prefabs = Child(root, "Prefabs");
		// Set inactive on itself, so prefabs stay inactive even after the root is activated.
		prefabs.SetActive(false);

		// Created before any Screen call, because Screen assigns it to each screen.
		Navigation = Child(root, "Navigation").AddComponent<UINavigationController>();
		BackgroundView = Add<BackgroundView>(root, "Background", b => b.defaultBackground = Background.Forest);
		Game = Add<GameController>(root, "Game", g =>
		{
			g.soundManager = Add<SoundManager>(g.gameObject, "SoundManager");
			g.cubePrefab = Child(prefabs, "Cube").AddComponent<Cube>();
			var heroes = (CharacterType[])Enum.GetValues(typeof(CharacterType));
			// One hero prefab for each CharacterType value, in the order of Enum.GetValues.
			g.heroPrefabs = Array.ConvertAll(heroes, type => HeroPrefab(prefabs, type));
		});

		// The screens, hidden until shown.
		var start = Screen<StartScreenViewController>("StartScreen");
		// The second argument marks a dialog; StoreParts gives dialogs no back button.
		var quit = Screen<QuitDialogViewController>("QuitDialog", true);
		var settings = Screen<SettingsDialogViewController>("Settings", true);
		var levelSelect = Screen<LevelSelectViewController>("LevelSelect");
		var description = Screen<LevelDescriptionViewController>("LevelDescription");
		var hud = Screen<HUDViewController>("HUD");
		var pause = Screen<PauseViewController>("Pause");
		var timeOut = Screen<TransitionScreenViewController>("TimeOut");
		var completedTransition = Screen<TransitionScreenViewController>("LevelCompletedTransition");
		var failedTransition = Screen<TransitionScreenViewController>("LevelFailedTransition");
		var completed = Screen<LevelCompletedViewController>("LevelCompleted");
		var failed = Screen<LevelFailedViewController>("LevelFailed");
		var saveMe = Screen<SaveMeViewController>("SaveMe", true);
		suggestion = Screen<SuggestItemDialogViewController>("Suggestion", true);
		loading = Screen<LoadingViewController>("Loading", true);
		var characters = Screen<CharactersViewController>("Characters");
		var upgrades = Screen<StoreViewController>("Upgrades");
		var shop = Screen<StoreViewController>("Shop");
		var lives = Screen<LivesStoreViewController>("Lives");
		Navigation.defaultViewController = start;

		// Start screen and its dialogs.
		start.quitDialog = quit;
		start.backgroundView = BackgroundView;
		// One inactive child per character type, each with a label holding the type's name.
		start.characterView = Add<StartScreenCharacterView>(start.gameObject, "Character", v =>
			v.characterViews = Array.ConvertAll((CharacterType[])Enum.GetValues(typeof(CharacterType)), type =>
			{
				GameObject view = Child(v.gameObject, type.ToString());
				view.SetActive(false);
				Label(view, "name", type.ToString());
				return view;
			}));
		// Fill runs after the references are set and only fills empty fields, so those references
		// stay.
		Fill(start);
		// gameCenterBtn was just made by Fill and is hidden.
		start.gameCenterBtn.gameObject.SetActive(false);
		Wire(start.gPGSBtn, start.OnGameServiceBtn);
		Wire(start.fbConnectBtn, start.OnFacebookBtn);
		// Buttons that are not fields are made with Make and wired to push screens.
		Wire(Make<Button>(start, "playBtn"), () => Navigation.Push(levelSelect));
		Wire(Make<Button>(start, "settingsBtn"), () => Navigation.Push(settings));

		Fill(quit);
		Wire(Make<Button>(quit, "returnBtn"), quit.ReturnBtnOnClick);
		Wire(Make<Button>(quit, "quitBtn"), quit.QuitBtnOnClick);

		settings.gameVersion = new GameVersion { major = 1, minor = 0, build = 0, revision = 1 };
		Fill(settings);
		// The toggle's value is ignored; each change calls the handler.
		settings.soundToggle.onValueChanged.AddPersistentListener(on => settings.OnSoundToggle());
		settings.musicToggle.onValueChanged.AddPersistentListener(on => settings.OnMusicToggle());
		settings.pushToggle.onValueChanged.AddPersistentListener(on => settings.OnPushToggle());
		Wire(Make<Button>(settings, "privacyBtn"), settings.OnPrivacyBtn);
		Wire(Make<Button>(settings, "closeBtn"), settings.Back);

		// Level select: the cube menu with an episode view per side and a marker per mission.
		BuildLevelSelect(levelSelect, description, settings, characters, upgrades, shop, lives, prefabs);

		description.hudController = hud;
		description.livesDialog = lives;
		Fill(description);
		// MissionStarsView is not an engine type, so Fill leaves it null and it is made here.
		description.starsView = Stars(description, "starsView");
		description.targetView = Add<MissionTargetView>(description.gameObject, "target", t =>
		{
			t.starFrame = Child(t.gameObject, "starFrame");
			// Three images under starFrame, all named "star" at first, then renamed star1 to
			// star3.
			t.starImages = Array.ConvertAll(new int[3], i => Make<Image>(t.starFrame, "star"));
			for (int i = 0; i < 3; i++) t.starImages[i].gameObject.name = "star" + (i + 1);
		});
		description.taskViews = TaskViews(description, "tasks");
		// Two pages, each with its own new ScrollRect.
		description.tasksScroll = Pages(description, "tasksScroll", 2);
		// Not kept in a field; it is only added to the screen.
		Add<TipsController>(description.gameObject, "Tips", t => t.tipsCount = 5);
		Wire(Make<Button>(description, "playBtn"), description.OnPlayBtn);
		Wire(Make<Button>(description, "backBtn"), description.Back);

		// The run's screens.
		hud.background = BackgroundView;
		hud.levelCompletedCtrl = completedTransition;
		hud.levelFailedCtrl = failedTransition;
		hud.saveMeCtrl = saveMe;
		hud.pauseCtrl = pause;
		hud.gameController = Game;
		hud.hudController = Add<HUDController>(hud.gameObject, "hud", h =>
		{
			h.taskView = TaskView(h.gameObject, "taskPopUp");
			// The task pop-up starts hidden through an animator on itself.
			h.taskAnimationCtrl = Hidden(h.taskView);
			h.bubbleView = Add<BonusView>(h.gameObject, "bubble");
			h.coinDoublerView = Add<BonusView>(h.gameObject, "coinDoubler");
			h.crownView = Add<BonusView>(h.gameObject, "crown");
			h.piggyBankView = Add<BonusView>(h.gameObject, "piggyBank");
		});
		// windShoesBtn exists here because Fill made it inside Add.
		Wire(hud.hudController.windShoesBtn, hud.hudController.OnWindShoesBtn);
		Wire(Make<Button>(hud, "pauseBtn"), hud.OnPauseBtn);
		Game.heroController = Child(hud.gameObject, "swipeArea").AddComponent<HeroInputController>();
		// Input on the run starts off.
		Game.heroController.enabled = false;

		pause.timeOutScreen = timeOut;
		pause.levelFailedTransitionScreen = failedTransition;
		pause.gameController = Game;
		Fill(pause);
		pause.taskViews = TaskViews(pause, "tasks");
		Wire(Make<Button>(pause, "resumeBtn"), pause.OnResumeBtn);
		Wire(Make<Button>(pause, "giveUpBtn"), pause.OnGiveUpBtn);

		// Each transition screen leads to the screen named here.
		timeOut.nextScreen = hud;
		completedTransition.nextScreen = completed;
		failedTransition.nextScreen = failed;

		completed.levelSelectCtrl = levelSelect;
		completed.levelDescriptionController = description;
		completed.background = BackgroundView;
		completed.gameController = Game;
		// Four empty slots; Fill then makes starsVFXs1 to starsVFXs4 as children, and audio clips
		// starsSFXs1 to starsSFXs4.
		completed.starsVFXs = new GameObject[4];
		completed.starsSFXs = new AudioClip[4];
		Fill(completed);
		completed.starsView = Stars(completed, "starsView");
		completed.taskViews = TaskViews(completed, "tasks");
		// Uses the tasksScrollRect that Fill made on the line before; if it were null, Pages would
		// make its own.
		completed.tasksScrollPages = Pages(completed, "tasksScrollPages", 2, completed.tasksScrollRect);
		Wire(Make<Button>(completed.buttonsLayout, "retryBtn"), completed.OnRetryBtn);
		Wire(Make<Button>(completed.buttonsLayout, "nextBtn"), completed.OnNextBtn);

		failed.levelSelectCtrl = levelSelect;
		failed.levelDescriptionController = description;
		failed.background = BackgroundView;
		failed.gameController = Game;
		Fill(failed);
		Wire(Make<Button>(failed, "retryBtn"), failed.OnRetryBtn);
		Wire(Make<Button>(failed, "closeBtn"), failed.OnCloseBtn);

		// The stores and their dialogs.
		saveMe.gameController = Game;
		// Three Save Me packs for coins.
		saveMe.saveMeItems = new List<ConsumableShopItem>
		{
			Consumable("1 Save Me", ConsumableType.SaveMe, 1, Coins(20)),
			Consumable("3 Save Me", ConsumableType.SaveMe, 3, Coins(50)),
			Consumable("8 Save Me", ConsumableType.SaveMe, 8, Coins(120))
		};
		// One controller with no item; the shop item is left null.
		saveMe.shopItemCtrls = new ShopItemController[] { ShopItem<ConsumableShopItemController>(saveMe, "pack", null) };
		// SaveMe is a dialog, so no back button is added.
		StoreParts(saveMe);
		Wire(Make<Button>(saveMe, "giveUpBtn"), saveMe.GiveUp);

		// Real-money packs, priced in USD.
		suggestion.suggestedItems = new List<WalletShopItem>
		{
			Pack("500 Coins", Coins(500), "coins_500", 0.99f),
			Pack("2000 Coins", Coins(2000), "coins_2000", 2.99f),
			Pack("5 Clovers", new Money(5, MoneyType.Clover), "clovers_5", 0.99f),
			Pack("20 Clovers", new Money(20, MoneyType.Clover), "clovers_20", 2.99f)
		};
		suggestion.shopItemCtrls = new ShopItemController[] { ShopItem<WalletShopItemController>(suggestion, "pack", null) };
		StoreParts(suggestion);
		Wire(Make<Button>(suggestion, "backBtn"), suggestion.BackButtonHandler);

		characters.charactersCtrl = Add<CharactersSelectController>(characters.gameObject, "charactersSelect");
		characters.shopItemCtrls = Array.ConvertAll((CharacterType[])Enum.GetValues(typeof(CharacterType)), type =>
		{
			// Robot costs 5 clovers, Boy is free (0 coins), and every other character costs 50
			// coins.
			Money price = type == CharacterType.Robot ? new Money(5, MoneyType.Clover) : Coins(type == CharacterType.Boy ? 0 : 50);
			var item = Item(new CharacterShopItem { itemType = type }, type.ToString(), "Run as " + type, price);
			var ctrl = ShopItem<CharacterShopItemController>(characters, type.ToString(), item, c => Label(c.selectedView = Child(c.gameObject, "selectedView"), "label", "Selected"));
			// selectBtn was made by Fill inside ShopItem.
			Wire(ctrl.selectBtn, ctrl.OnSelectBtn);
			return (ShopItemController)ctrl;
		});
		StoreParts(characters);

		var upgradeTypes = (UpgradableType[])Enum.GetValues(typeof(UpgradableType));
		upgrades.shopItemCtrls = Array.ConvertAll(upgradeTypes, type =>
		{
			// Five level prices, each double the last; the item itself has no price.
			var item = Item(new UpgradableShopItem { itemType = type, prices = new[] { Coins(50), Coins(100), Coins(200), Coins(400), Coins(800) } }, type.ToString(), "Makes the power-up last longer", null);
			// Five empty slots, which Fill makes as levelToggles1 to levelToggles5.
			var ctrl = ShopItem<UpgradableShopItemController>(upgrades, type.ToString(), item, c => c.levelToggles = new Toggle[5]);
			// The level toggles are shown but cannot be used.
			foreach (var toggle in ctrl.levelToggles) toggle.enabled = false;
			return (ShopItemController)ctrl;
		});
		StoreParts(upgrades);

		// The Save Me packs followed by two Wind Shoes packs.
		var packs = new List<ConsumableShopItem>(saveMe.saveMeItems)
		{
			Consumable("3 Wind Shoes", ConsumableType.WindShoes, 3, Coins(40)),
			Consumable("10 Wind Shoes", ConsumableType.WindShoes, 10, new Money(2, MoneyType.Clover))
		};
		// Each controller is named by its title without spaces, for example "1 Save Me" becomes
		// "1SaveMe".
		shop.shopItemCtrls = packs.ConvertAll(p => (ShopItemController)ShopItem<ConsumableShopItemController>(shop, p.Title.Replace(" ", ""), p)).ToArray();
		StoreParts(shop);

		lives.freeLifeCtrl = Add<FreeLifeController>(lives.gameObject, "freeLife");
		Wire(lives.freeLifeCtrl.freeLifeBtn, lives.freeLifeCtrl.OnFreeLifeBtn);
		// Priced at one clover.
		var livesPack = Item(new LivesPackShopItem(), "Lives refill", "All lives back at once", new Money(1, MoneyType.Clover));
		lives.shopItemCtrls = new ShopItemController[] { ShopItem<LivesPackShopItemController>(lives, "livesPack", livesPack) };
		StoreParts(lives);

		// Everything is now set, so activation enables the built scene, but not the prefabs.
		root.SetActive(true);
	}

	static void BuildLevelSelect(LevelSelectViewController levelSelect, LevelDescriptionViewController description, UIViewController settings,
		UIViewController characters, UIViewController upgrades, UIViewController shop, UIViewController lives, GameObject prefabs)
	{
		Fill(levelSelect);
		// Here gameCenterBtn is a GameObject made by Fill, and gPGSBtn gets its Button added on
		// the next line.
		levelSelect.gameCenterBtn.SetActive(false);
		Wire(levelSelect.gPGSBtn.AddComponent<Button>(), levelSelect.OnGameServiceBtnClick);
		Wire(Make<Button>(levelSelect, "backBtn"), levelSelect.Back);

		// The small menu starts hidden.
		var smallMenu = Add<SmallMenuView>(levelSelect.gameObject, "menu", m => m.animationController = Hidden(m));
		// The toggle's value is passed straight to Show.
		levelSelect.smallMenuToggle.onValueChanged.AddPersistentListener(smallMenu.Show);
		var screens = new Dictionary<string, UIViewController> { { "settingsBtn", settings }, { "charactersBtn", characters }, { "upgradesBtn", upgrades }, { "shopBtn", shop }, { "livesBtn", lives } };
		foreach (var pair in screens)
		{
			UIViewController target = pair.Value;
			// Each menu button pushes its screen.
			Wire(Make<Button>(smallMenu.gameObject, pair.Key), () => Navigation.Push(target));
		}

		levelSelect.cubeMenuCtrl = Add<CubeMenuController>(levelSelect.gameObject, "cube", c =>
		{
			c.navigationController = Navigation;
			c.levelDescriptionCtrl = description;
			c.missionUnlockedVFXPrefab = Child(prefabs, "missionUnlockedVFX");
			// Made first so the pages and page dots share the same ScrollRect.
			c.cubeSideScroll = Make<ScrollRect>(c.gameObject, "cubeSideScroll");
			c.cubeSideScrollPages = Pages(c, "cubeSideScrollPages", 2, c.cubeSideScroll);
			Add<ScrollPageDots>(c.gameObject, "pageDots", d =>
			{
				d.scrollRect = c.cubeSideScroll;
				d.pageToggles = new Toggle[2];
			}, d => Array.ForEach(d.pageToggles, t => t.enabled = false));
			c.cubeMenu3DView = Add<CubeMenu3DView>(c.gameObject, "cube3D", v =>
			{
				// The 3D cube starts hidden.
				v.showAnimator = Hidden(v);
				// MissionMarkerView is not an engine type, so Fill leaves these slots empty and
				// the loop below fills them.
				v.markers = new MissionMarkerView[4];
			});
			for (int i = 0; i < c.cubeMenu3DView.markers.Length; i++)
			{
				// A per-iteration copy. A C# for-loop variable is shared, so capturing i would
				// give every marker the final value.
				int index = i;
				c.cubeMenu3DView.markers[i] = Add<MissionMarkerView>(c.cubeMenu3DView.gameObject, "marker" + (i + 1), m =>
				{
					m.markerIndex = index;
					m.markerModel = Child(m.gameObject, "model");
					m.markerModel.AddComponent<Renderer>();
					// Four materials named "0 stars" to "3 stars"; the console prints the marker's
					// material name.
					m.ratingMaterials = Array.ConvertAll(new[] { 0, 1, 2, 3 }, stars => new Material { name = stars + " stars" });
				});
			}
			// Two empty slots, filled by the loop below.
			c.episodeViews = Array.ConvertAll(new int[2], i => (EpisodeView)null);
			for (int i = 0; i < c.episodeViews.Length; i++)
			{
				c.episodeViews[i] = Add<EpisodeView>(c.gameObject, "Episode" + (i + 1), e =>
				{
					e.lockedView = Child(e.gameObject, "lockedView");
					e.availableView = Child(e.gameObject, "availableView");
					e.openedView = Child(e.gameObject, "openedView");
					e.unlockedView = Child(e.gameObject, "unlockedView");
					var views = new[] { e.lockedView, e.availableView, e.openedView, e.unlockedView };
					// One title text in each of the four views.
					e.titleTexts = Array.ConvertAll(views, view => Make<Text>(view, "title"));
					e.lockedDescriptionText = Make<Text>(e.lockedView, "description");
					e.availableDescriptionText = Make<Text>(e.availableView, "description");
					e.requiredStarsTexts = new[] { Make<Text>(e.lockedView, "requiredStars"), Make<Text>(e.availableView, "requiredStars") };
					e.totalStarsTexts = new[] { Make<Text>(e.availableView, "stars") };
					e.sideNumTexts = new[] { Make<Text>(e.gameObject, "sideNum") };
					e.episodeIcons = new[] { Make<Image>(e.gameObject, "icon") };
					e.missionBtns = new List<Button> { Make<Button>(e.unlockedView, "mission1"), Make<Button>(e.unlockedView, "mission2") };
					// The unlock button on the opened view calls TestUnlock.
					Wire(Make<Button>(e.openedView, "unlockBtn"), e.TestUnlock);
				});
			}
		});
	}

	static Hero HeroPrefab(GameObject prefabs, CharacterType type)
	{
		var hero = Child(prefabs, "Hero" + type).AddComponent<Hero>();
		hero.character = Add<Character>(hero.gameObject, "Character", c =>
		{
			// Two empty slots in each array, which Fill makes as children or clips named
			// bigJumpSFXs1, bigJumpSFXs2 and so on.
			c.bigJumpSFXs = new AudioClip[2];
			c.rollSFXs = new AudioClip[2];
			c.coinKeepSFXs = new AudioClip[2];
			c.piggyBankPickUpSFXs = new AudioClip[2];
			c.windShoes = new GameObject[2];
		});
		hero.heroCamera = Add<HeroCamera>(hero.gameObject, "Camera");
		return hero;
	}

	/// <summary>
	/// A shop item controller with its price view, wired to the loading overlay and the suggestion dialog.
	/// </summary>
	static T ShopItem<T>(UIViewController store, string name, ShopItem item, Action<T> setup = null) where T : ShopItemController
	{
		// The caller's setup runs after the shared parts are set, so it can change them. The buy
		// button is wired last, because Fill makes it only after setup.
		return Add<T>(store.gameObject, name, c =>
		{
			c.shopItem = item;
			c.loadingViewController = loading;
			c.suggestedItemController = suggestion;
			c.priceView = Price(c, "price", p =>
			{
				// A child holding the icon, the currency code and the amount.
				p.priceView = Child(p.gameObject, "priceView");
				p.currencyIconView = Make<Image>(p.priceView, "currencyIcon");
				p.currencyCode = Make<Text>(p.priceView, "currencyCode");
				p.amountText = Make<Text>(p.priceView, "amount");
			});
			if (setup != null) setup(c);
		}, c => Wire(c.buyButton, c.OnBuyBtnPressed));
	}

	static void StoreParts(StoreViewController store)
	{
		// Set before Fill, so Fill does not make the wallet.
		store.walletView = Add<WalletView>(store.gameObject, "wallet");
		Fill(store);
		if (!store.isDialog)
		{
			Wire(Make<Button>(store, "backBtn"), store.Back);
		}
	}

	static ShopItem Item(ShopItem item, string title, string description, Money price)
	{
		// The title serves as both the item's name and its Title.
		item.name = title;
		item.Title = title;
		item.Description = description;
		item.price = price;
		item.purchaseSound = new AudioClip { name = "purchaseSound" };
		return item;
	}

	static ConsumableShopItem Consumable(string title, ConsumableType type, int count, Money price)
	{
		return (ConsumableShopItem)Item(new ConsumableShopItem { itemType = type, count = count }, title, "Adds " + count + " " + type, price);
	}

	static WalletShopItem Pack(string title, Money amount, string productId, float dollars)
	{
		// One product ID for both stores, marked consumable.
		var product = new InAppProduct { googlePlayInAppId = productId, appStoreInAppId = productId, consumable = true };
		return (WalletShopItem)Item(new WalletShopItem { amount = amount, product = product }, title, "Adds " + title, new Money(dollars, MoneyType.RealMoney, "USD"));
	}

	/// <summary>
	/// A price view with icons for coins and clovers; real money has none and shows its currency code.
	/// </summary>
	static PriceView Price(Component parent, string name, Action<PriceView> setup)
	{
		// Set in the wire step, after Fill, so the null third slot for real money stays null; Fill
		// would have made a sprite for it.
		return Add<PriceView>(parent.gameObject, name, setup, p => p.currencyIcons = new[] { new Sprite { name = "coins" }, new Sprite { name = "clover" }, null });
	}

	static Money Coins(int amount)
	{
		return new Money(amount, MoneyType.Coins);
	}

	static MissionStarsView Stars(Component parent, string name)
	{
		// Fill makes the three images as starImages1 to starImages3.
		return Add<MissionStarsView>(parent.gameObject, name, s => s.starImages = new Image[3]);
	}

	static ScrollRectPages Pages(Component parent, string name, int count, ScrollRect scroll = null)
	{
		return Add<ScrollRectPages>(parent.gameObject, name, p =>
		{
			// Uses the given ScrollRect, or makes a new child named "scroll".
			p.scrollRect = scroll ?? Make<ScrollRect>(p.gameObject, "scroll");
			p.pagesCount = count;
		});
	}

	static List<TaskView> TaskViews(Component parent, string name)
	{
		GameObject list = Child(parent.gameObject, name);
		// Three task views under one list child.
		return new List<TaskView> { TaskView(list, "task1"), TaskView(list, "task2"), TaskView(list, "task3") };
	}

	static TaskView TaskView(GameObject parent, string name)
	{
		return Add<TaskView>(parent, name, t =>
		{
			t.awardView = Price(t, "award", null);
			t.stateImages = new List<Sprite>();
			// One sprite per TaskState name, in enum order, each named after its state.
			foreach (var state in Enum.GetNames(typeof(TaskState))) t.stateImages.Add(new Sprite { name = state });
		});
	}

	static T Screen<T>(string name, bool dialog = false) where T : UIViewController
	{
		GameObject go = Child(root, name);
		// Inactive, so the screen stays hidden until it is shown.
		go.SetActive(false);
		T screen = go.AddComponent<T>();
		screen.navigationController = Navigation;
		screen.isDialog = dialog;
		return screen;
	}

	/// <summary>
	/// A child with a component of T: setup sets its sizes and references, then the engine-type fields
	/// still empty are made, then wire joins what needs them.
	/// </summary>
	static T Add<T>(GameObject parent, string name, Action<T> setup = null, Action<T> wire = null) where T : Component
	{
		// setup, Fill and wire run in this order, before the component is returned.
		T c = Child(parent, name).AddComponent<T>();
		if (setup != null) setup(c);
		Fill(c);
		if (wire != null) wire(c);
		return c;
	}

	/// <summary>
	/// Makes every empty engine-type field of a component, and every empty slot of its arrays, as a child
	/// named after the field.
	/// </summary>
	static void Fill(Component c)
	{
		// Walks from the concrete type up to, but not including, MonoBehaviour. DeclaredOnly
		// visits each field once, at its declaring type. The component must derive from
		// MonoBehaviour.
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
		{
			// Only public instance fields; properties and private fields are not touched.
			foreach (var field in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				object value = field.GetValue(c);
				Array array = value as Array;
				if (array != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						// Only null slots are filled, and arrays keep the size the caller gave.
						// Slot names are 1-based, for example starImages becomes starImages1.
						if (array.GetValue(i) == null) array.SetValue(Made(field.FieldType.GetElementType(), c.gameObject, field.Name + (i + 1)), i);
					}
				}
				else if (value == null)
				{
					// A null array field is not created: Made returns null for array types, so the
					// field stays null.
					field.SetValue(c, Made(field.FieldType, c.gameObject, field.Name));
				}
			}
		}
	}

	static object Made(Type type, GameObject parent, string name)
	{
		if (type == typeof(GameObject)) return Child(parent, name);
		if (Array.IndexOf(madeTypes, type) >= 0) return Child(parent, name).AddComponent(type);
		if (type == typeof(Transform)) return Child(parent, name).transform;
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (type == typeof(Sprite)) return new Sprite { name = name };
		if (type == typeof(Material)) return new Material { name = name };
		// For other types the field stays empty.
		return null;
	}

	static T Make<T>(Component parent, string name) where T : Component
	{
		return Make<T>(parent.gameObject, name);
	}

	static T Make<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The animator that shows and hides a part, on the part itself, hidden at first.
	/// </summary>
	static Animator Hidden(Component part)
	{
		var animator = part.gameObject.AddComponent<Animator>();
		// Starts in "Hide", the state the console's visibility check looks for.
		animator.Play("Hide");
		return animator;
	}

	static void Label(GameObject parent, string name, string text)
	{
		Make<Text>(parent, name).text = text;
	}

	static void Wire(Button button, UnityAction action)
	{
		// A persistent listener on the button's onClick.
		button.onClick.AddPersistentListener(action);
	}
}
