/*
 * Tracks the player's progress through a cycle of cities. A single level number, stored in
 * RootBase.GP.Combat.CityLevel, is mapped to a city type, display name, background sprite,
 * description, and the experience and stage thresholds for moving on. Awake caches the background
 * Image and the city label, then Start subscribes to RootGame's action event and draws the UI.
 * Every write through the Level setter stores the value, redraws the UI and, above level 1, sends
 * an analytics event. Levels wrap around the cities sprite array, so its length sets the cycle
 * length, and later cycles get a numeric suffix on the name. CheckTransitionToNextCity advances
 * one level once both thresholds are passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class City : BaseBehaviour
{
	/// <summary>
	/// Member order matters because a level's city is found by casting (Level - 1) % cities.Length
	/// to this type. The sprites in cities must be in the same order, and the array must not be
	/// longer than this enum so that every wrapped index names a defined member.
	/// </summary>
	public enum EType
	{
		NewYork, Hollywood, Miami, LasVegas, WashingtonDC, SanFrancisco, Tokyo, Moscow, Paris, London, RioDeJaneiro, Shanghai, Kharkiv, Barcelona, MexicoCity,
		Toronto, Rome, Bangkok, Istanbul, Cairo, Florence, TelAviv, Sydney, Perth, Jakarta, Hanoi, Bangladesh, Shenzhen, Pyongyang, Vladivostok, Mumbai, SaintPetersburg,
		Helsinki, Stockholm, Oslo, Copenhagen, Berlin, Prague, Hungary, Bucharest, Athens, Malta, Monaco,
	}
	/// <summary>
	/// Background sprites indexed by CurrentCityIndex. Its Length is the cycle length in every
	/// level-to-city calculation, so it must not be empty: the integer % and / used here would
	/// throw DivideByZeroException.
	/// </summary>
	public Sprite[] cities;
	/// <summary>
	/// Cached in Awake from the background object and written by UpdateUI.
	/// </summary>
	Image uiCityImg;
	/// <summary>
	/// Cached in Awake and set by UpdateUI to the upper-cased current city name.
	/// </summary>
	Text uiCityTxt;

	/// <summary>
	/// Story text keyed by city type and read only by Description. A type with no entry here makes
	/// that getter throw KeyNotFoundException.
	/// </summary>
	IDictionary<EType ,string> _description = new Dictionary<EType, string>() {
		{ EType.NewYork, "Ground zero for a tactical nuke strike, millions of people perished, and those that didn’t, faced radio-active cityscapes with water sources polluted by a slurry of dangerous fallout that soon contained waterborne pathogens. A pandemic ensued among the survivors and those that consumed the brackish water suffered genetic mutations which only intensified the aggressive spirit of old New Yorkers. It was a new form of the Gambino family and they ravaged the five Burroughs. The remaining survivors took up arms and are fighting to save their rotting Big Apple. You heard on one of Tom’s radios that there are still signs of movement around the city of Hollywood, which is where we must head to next!"},
		{ EType.Hollywood, "Once the home of aspiring artists of our generation, Hollywood now holds nothing but rubble and ashes. The land of opportunity is now in a state of war by blood savvy tyrants. Alas, we seem to be short on fuel! Through supplies Tom was able to barter for some Intel which he shared with you, you now know where you could find some fuel, which is why you must next travel to Miami! In a time of such peril YOU must exhibit valiance in your journey!" },
		{ EType.Miami, "The ever so vibrant and luminous city of Miami, now a drought-stricken inferno. The city once famous for its beaches and palm trees, now notorious for having the highest crime rate in the world. So, tread carefully, for every step might turn out to be your last, go straight for what you are here for and be vigilant! Luckily, Tom spent most of his life in Miami and shared some shortcuts that may prove to be helpful."},
		{ EType.LasVegas, "Tom also found out in Miami that there might be someone who knows the situation in Australia as he too is traveling from there to find his family, we must find him! The next stop in the pursuit of meeting your family is Las Vegas. A pit of malice where people would not shy from brutalizing one another for a piece of bread. We must quickly find the man and ask him the route he has followed."},
		{ EType.WashingtonDC, "Vultures encircle the town centre while the ghouls reap on the flesh of the living; such are the atrocious sights that made the townsmen apprehensive. Thanks to our friends back in Miami we were able to locate Shawn, who has traveled all the way from Australia and must now follow in his tracks! Tom has a trick or two up his sleeves to get YOU through this city and on to your next destination, listen to him carefully." },
		{ EType.SanFrancisco, "A city drastically affected by the Weather Storm , a superweapon in the possession of the Soviets. The streets were filled with water, it was Venice but not as peaceful and beautiful. To move through this city one has to master the art of swimming against engulfing waves. Prepare to face your doom, drowning is not your biggest fear, for through these waves you will find your way to the next city on your map, Tokyo!" },
		{ EType.Tokyo, "Life has perished from this forsaken land. Foliage covered the buildings as the human race ceased to exist. We must quickly look for an abandoned vehicle and find weapons such as blow torches which Shawn said were a vital necessity, for not many remain to claim their possessions; this is our chance to make our way to our next stop. It is said strange things happen in these deserted lands. Watch out for these dormant creatures, they surely have not had a good meal lately." },
		{ EType.Moscow, "A never-ending blizzard has caused severe pandemics in the city. All forms of communication have gone down. To make matters worse the water has frozen up and only a handful of trees remain. Try not to get frostbitten as you try to scurry your way out of the city and to your next destination, for you must replenish your resources in the next city!"},
		{ EType.Paris, "The city of lights has spiraled into shadows as it became a victim of an all-out attack. With the latest airstrikes the densely populated markets have been targeted, mothers hopelessly trying to find their children under the rubble. The enemies took no pity on the 2nd wonder of the world as it too has been demolished to the ground. In this siege try to restock your supplies as efficiently as possible, take cover and recall the valuable combat skills that Tom taught you!"},
		{ EType.London, "Unfortunately, due to the increasing amount of anarchy in Paris we could not restock and had to get out as quickly as possible, our next hope is London! There’s not a sound to be heard and not a green patch to be seen for miles and miles in London. The once dazzling streets and fresh farms are now forlorn. You must make the best of every supply you can find, for this journey gets no easier!"},
		{ EType.RioDeJaneiro, "Not even the world’s heritage site has been spared; it seems like a perpetual dusk has befallen the river of January, it does not seem like this city will be able to quench your thirst! However, there is only one corridor through which you could reach your next destination and it runs through the district of São Conrado, but you must hurry, these walls seem to be falling in on themselves!"},
		{ EType.Shanghai, "An ice age seems to have befallen the city, every piece of clothing we own will still not be enough to counter the frost, we must find our way through the city without getting lost, for if the fuel freezes over, there will be no escape for us, all that awaits is cold oblivion! Tom seems to be falling victim to the initial stages of frostbite; you must get him to the nearest doctor, rumor has it that Kharkiv may still have an operational hospital!"},
		{ EType.Kharkiv, "It is said that Kharkiv has been taken over by a genetic experiment gone wrong, species of creepers which eat their way through buildings and cause them to collapse, all water supplies have been dried out and algai blooms seem to have covered all the lakes and rivers. Among all the destruction, you must find a way to help Tom. Be careful not to get too close to the plants, for they may not spare you!"},
		{ EType.Barcelona, "The intense climactic shift has left the city of Barcelona in a spell of perpetual rain, with no sun to be seen for days on end. But wait, there’s more! It is not just rain that has consumed the city; toxic gases have made this rain acidic! You must not let this rain come in contact with your skin. Remember how Tom said he prepared for such a day? Quick, look into your things for shield against this deadly rain!"},
		{ EType.MexicoCity, "Do not put away your shields, Shawn warned us about how this acid rain not only consumed Barcelona but Mexico City as well! The all-consuming rain has deemed the once rich in art city to become a wasteland, washing away all its color and vigor. But wait, it seems like the only way to our destination has perished in the rain! We must now go all the way through to the city of Toronto in order to proceed with our journey!"},
		{ EType.Toronto, "Toronto has also fallen victim to genetic testing gone wrong, most of the surface area to be seen has been over taken by strange plants that seem to be growing faster and faster by the second. We must find our way out before these pesky creepers take over all the roads which lead to our next destination! Tom says that if his estimations are correct, there is no way to get past these undead creatures once they have taken over!"},
		{ EType.Rome, "As we suspected! The many earthquakes that shook the very base of Rome have left it in utter destruction. Every relic known to have defined the great Roman Empire has either crumbled to the ground or seems to be hanging by a thread. We seem to be on the right track, it will not be long now! Be careful not to step on any cracks, for bad luck is the last thing you need!"},
		{ EType.Bangkok, "The vicious hurricanes in Bangkok have not yet subsided, for the climatic shift is still a threat! Entire houses seem to have been uprooted, trees blown out, power stations shattered. The murmurs of the wind may be predicting another hurricane, we mustn’t waste time! But how will we find our way among the dust and the rubble? Maybe Tom has a device that would point us in the right direction, he is quite handy with knickknacks!"},
		{ EType.Istanbul, "We seem to have lost our way, but we can’t give up when we’re so close to our destination! The melting of ice caps has flooded the city and there is no way for us to go on! This cold stricken city barely picks up any radio waves but our teleprompter seems to be making some noise. Tom seems to have understood what is being said on the other side of the teleprompter and thinks he knows how to get out of the city!"},
		{ EType.Cairo, "Everything in the city seems to be desiccating, every plant, animal and body seems to have lost life. What is this foulness in the wind? Nothing about this seems natural! Tom has a theory that the air may have artificially been altered to cause every living being in the area to desiccate! Good thing we have masks which would help us breathe in the air, but for how long? I hope we don’t have to wait to find out!"},
		{ EType.Florence, "The journey ahead is not easy! The ice age that prevails in most of the world has made its way to Florence, and the once great tourist attraction is now just a bunch of roads and structures as white as death under the tons of snow that glimmers ever so brutally. Luckily, after Kharkiv we are prepared to deal with this unforgiving cold weather and slither our way out of this city!"},
		{ EType.TelAviv, "Tel Aviv is no different story; the people known as one of the most resilient nations in the world now face defeat at the hands of the climate! Nobody knows what exactly is causing this freeze, for speculation has it, that this ice may not be as natural as it seems. Could this be an attempt to shut out the rest of the world, to keep secrets that must not be told? We must not be whirled into these conspiracies; our destination is but a blink away!"},
		{ EType.Sydney, "Against all odds we have finally made it to our destination! Our struggle is not over yet, we must fight through the gigantic critters that roam the city and terrorize its citizens, for only then can we reach my family! Due to the lab experiments conducted on the creepy crawlies of Australia, this new species of bugs are bigger than humans! Luckily we got the wind of it and picked up blow torches and gear to counter them! We must find my family!"},
		{ EType.Perth, "Your family is safe, but the contagion and rapid decline of our civilization continues. Family is the present, but mankind is the future. You are unaware how many have survived to fight for our survival but with your skills you are needed now, more than ever. You must continue the battle to preserve our existence. The infestation of giant bugs throughout the country continues as our protective gear is at its end. We must move quickly and get out of this country before all our blow torches and equipment gives up. Sources tell me that the Swan River is home to some of the deadliest creatures created by this experimentation, we must steer clear till we can load up on our equipment!"},
		{ EType.Jakarta, "We made it! We had hoped to refill on our protective gear in Jakarta but it seems like the city may lose its footing any time! Talk of the town is that weather experimentation has caused increasing volcanic eruptions in Jakarta. Look out for the hotspots! Most of the city has been turned to ashes and we see no gas stations in sight either. It is evident that we must survive on what little we have and hope that our next destination will have some resources to offer!"},
		{ EType.Hanoi, "Once known for its architectural wonders, Hanoi has become more of a flatland. The inhabitants say that seismic activity has increased around the entire country and the source has been said to be a singular trench in the ground that seems to give off these seismic waves. Be careful where you step or you may cause the next big seismic wave. We have a long way to go and we're almost out of fuel. If we do not find any in the next city either, we may be doomed!"},
		{ EType.Bangladesh, "Look out and take cover! Great typhoons have hit the streets of Bangladesh and they seem to be originating out of thin air! People seem to be hiding out in the buildings, maybe we will find some supplies here. We don't know what we may need so just grab anything that seems useful, since there only seem to be weapons here. We will have to continue our hunt for fuel and food supplies!"},
		{ EType.Shenzhen, "Our next destination is Shenzhen. Our prime goal here would be to find as many supplies as we can. If my calculations are correct, we must move through Luohu city. We're sure to find all sorts of supplies there. The only problem is that we must move quickly. My sources have warned me that excessive land sliding has the whole city in a frenzy, and we can't be sure how much time we have before the entire city collapses."},
		{ EType.Pyongyang, "Excellent, we've stocked up on food supplies. It is critical that we find fuel soon, or we may not be able to flee this city. One of my sources in this city says he can take us to a place where we can find fuel. We must rendezvous with him at the foot of the Arch of Triumph. Although we must take out our gas masks, a purple haze has taken over the city of Pyongyang and if we inhale it, there's no telling what could happen! We have restocked on all the resources we could need for a while."},
		{ EType.Vladivostok, "Be careful while passing through Vlidivostok, the rain is not what it seems so don't stay under it too long, everything these drops touch stats to slowly wither away. We must refocus on our mission to restore peace. Although our goal is a far sight for now, but we must persevere if we are to help save the world from this darkness that has befallen it. The elders say that in order to restore peace to the world, we must travel to Monaco, where there is a great treasure that holds this key."},
		{ EType.Mumbai, "Our next destination is Mumbai. We must enter the city while the sun still remains, as a mutated form of the influenza virus has made the infected hungry for flesh. Fear not though, the virus is only activated during the night. It looks like we may be experiencing symptoms of the virus. This does not look good, we must quickly travel to Flora fountain and drink from it. It is said that this water contains healing powers against this virus!"},
		{ EType.SaintPetersburg, "We finally made it out okay! Word on the street is, many cities in the world are now completely under siege, and the worst part is that there is no on uniting power governing this anarchy. Nobody has any idea what it may take to end the wars sprouting in the different cities of the world. Saint Petersburg has been engulfed in flames by angry mobs that have pulled down the iconic Bronze Horsemen statue in order to assert their power. We must hurry on to out next destination!"},
		{ EType.Helsinki, "Helsinki is a site to be seen. There seems to have been some sort of a meteor shower after a failed attempt to launch a satellite to control the weather of the country was intercepted by a large meteor completely destroying both entities. It seems as though the cosmic debris has leveled most of the structures including Helsinki Central Station which has caused most people to be unable to flee the city."},
		{ EType.Stockholm, "We've entered Stockholm. It is one of the most dangerous cities due to the excessive flooding of all 13 islands caused by the weather changes. As dangerous as it may be, the mission must continue and we must reach Oslo. The only way to do that right now is to pass through Stockholm. We must let nothing slow us down in this city, because there is no way to know when the next great flood may be!"},
		{ EType.Oslo, "The map that we have been given that is the safest way to reach Monaco means we will have to pass through the city of Athens which is a radioactive ruin. If we are to survive going through that city we will be needing personal protective gear which we do not have. Oslo seems to be a city completely wiped out of its inhabitants. We have no way of knowing where we could find what we need. It is better to move on to the next city, Copenhagen!"},
		{ EType.Copenhagen, "We must locate the Tivoli gardens, an acquaintance of mine will meet us there and show us the way to find what we need. We must be careful while passing through the city! Humans and animals are not the only things that are alive here. The trees bite and the grass will consume you if you are not careful. Keep your weapons at the ready, and your eyes peeled! Now that we've acquired everything we will need, we must head to our next destination, Berlin."},
		{ EType.Berlin, "The city of Berlin seems to be in a state of war. Our vehicle has been caught in the middle of a skirmish and it seems like we will have to leave it behind, there is no other way. There is no telling how we will travel to our next destination now. Perhaps we need to get in touch with someone who knows the city, but everyone in view seems to be too frantic! Sounds like the only way is to take the train to Prague before this war consumes us!"},
		{ EType.Prague, "We must find another vehicle if we are to travel any further. There is no guarantee that we will reach in time otherwise. Keep a lookout for any unattended vehicles, call it borrowing. It is for the sake of saving the earth! It seems like we may have no luck in Prague, the effects of weather manipulation have made the city vulnerable to excessively loud and booming thunder along with deadly lightning. Anything made of metal seems to be electrocuting to the touch. We must walk to the next city, it will take time but it's the only way!"},
		{ EType.Hungary, "My sources have told me that there is a car rental in Hertz which may still be standing. If only we can get past these monstrous creatures that seem to be roaming the streets of Hungary. There's no telling what they are but they seem to be dangerous and infuriated. Look out and make sure you are quiet enough to elude them. In case we have an encounter, torching them may be the best strategy! We have found an abandoned vehicle and the journey can be resumed!"},
		{ EType.Bucharest, "Before heading to Athens, we must make a detour to Bucharest. Our old friend Tom will be rejoining us in the Dimitri Gusti village. His assistance is going to be vital if we are to finish our mission. He has warned us about the toxicity levels of the water in this city! We must be careful and stay away from the water at all times. Though we are running short on our water supply, we must refrain and focus on finding Tom!"},
		{ EType.Athens, "It seems like Tom may have contracted some sort of virus while he was on his journey, our friend needs our help. He thinks he knows who might be able to help. Listen in on the teleprompter for any response from our fellows over at the lab. The city of Athens seems like it is being engulfed by flames as the anarchists have moved on from the city and left it to burn. We must move quickly."},
		{ EType.Malta, "There has still been no response on the teleprompter and Tom seems to be getting sicker. One of the residents told us we could find the antidote at Erboristeria Mediterranea. Oh no, the city of Malta seems to be flooding, is this becoming a pattern? We may have been spotted which is why these circumstances seem to be following us! We're not far from reaching our goal, we cannot give up now!"},
		{ EType.Monaco, "We have finally reached our destination. We are now faced with an impossible choice. There isn't much time! We can either save our friend Tom by taking him to the lab or we can obtain the key we journeyed for in Chapelle de la Misericorde. Both these places are at the opposite ends of the city and so we can either do one or the other! The choice is now yours, make sure you do the right thing!"},
	};

	/// <summary>
	/// Resolves both UI references before Start calls UpdateUI. Unity runs Awake before Start on
	/// the same object, so they are assigned by the time UpdateUI dereferences them.
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		// Components
		uiCityImg = RootGame.Instance.bgGo.GetComponent<Image>();
		// Looks the label up by its object name under the resources UI root, so renaming that
		// object in the scene breaks this lookup.
		uiCityTxt = RootGame.Instance.uiResourcesGo.FindInTree<Text>("TXT_CityValue");
	}

	public override void Start()
	{
		base.Start();

		// Subscribes to game actions so they reach HandleOnAction for as long as RootGame raises
		// them.
		RootGame.Instance.OnAction += HandleOnAction;

		// Draws the stored level at startup, because the Level setter, which normally refreshes
		// the UI, has not run yet.
		UpdateUI();
	}

	public void Reset()
	{
		// Goes through the setter so the stored value and the UI are both updated. Since the value
		// is 1, no analytics event is sent.
		Level = 1;
	}

	void HandleOnAction(object sender, GameActionArgs e)
	{
	}

	void CheckTransitionToNextCity()
	{
		// Both thresholds must be passed, and each is a strict comparison against the requirement
		// for Level + 1. For example, at Level 1 this needs TotalExp above 600 *
		// GetAmountFromPrefix("k") and Enemy.Stage above 5.
		if (IsExpRequirementAchieved && IsStagesRequirementAchieved)
		{
			// Advances exactly one level per call, even when the progress would satisfy several
			// later thresholds. The setter then handles storage, the UI refresh and analytics.
			Level++;

		}
	}

	void UpdateUI()
	{
		// The name includes the cycle suffix, so a second pass shows, for example, "NEW YORK 1" if
		// the enum name renders that way.
		uiCityTxt.text = CurrentCityName.ToUpper();
		// Uses the same wrapped index as the city type, so the picture and the name stay in step.
		uiCityImg.sprite = cities[CurrentCityIndex];
	}

	string GetCityNameFromLevel(int level)
	{
		// Clamps so that zero or negative levels act as level 1. Without it, C#'s % would give a
		// negative index for level 0, and that index names no city.
		level = Math.Max(level, 1);
		var eType = GetCityTypeFromLevel(level);
		var name = GetElementNameFromEnum(eType.ToString(), true);
		// Counts completed passes through the sprite array. With 43 sprites, levels 1 to 43 give
		// 0, levels 44 to 86 give 1, and so on.
		var index = (level - 1) / cities.Length;
		// The first pass has no suffix. For example, with 43 sprites, level 44 wraps back to type
		// 0 and returns that name plus " 1".
		var append = index > 0 ? " " + index : string.Empty;
		return name + append;
	}

	/// <summary>
	/// Gives the total experience needed to be in the given city. Level 1 is free, levels 2 and 3
	/// have fixed amounts, and from level 4 the amount grows by a factor of 2.6 per level.
	/// </summary>
	double GetExpRequirementForCity(int level)
	{
		level = Math.Max(level, 1);
		if (level == 1)
		{
			return 0;
		}
		else if (level == 2)
		{
			return 600 * GetAmountFromPrefix("k");
		}
		else if (level == 3)
		{
			return 2.8 * GetAmountFromPrefix("m");
		}
		else
		{
			// Matches the level 3 value at exponent 0, so the curve is continuous. For example,
			// level 4 needs 2.8 * 2.6 = 7.28 and level 5 needs 2.8 * 6.76 = 18.928 times
			// GetAmountFromPrefix("m").
			return 2.8 * GetAmountFromPrefix("m") * Math.Pow(2.6, level - 3);
		}
	}

	int GetStagesCountRequirementForCity(int level)
	{
		level = Math.Max(level, 1);
		// Grows linearly, five stages per city: level 1 needs 0, level 2 needs 5 and level 10
		// needs 45.
		return (level - 1) * 5;
	}

	EType GetCityTypeFromLevel(int level)
	{
		// This method does not clamp, so callers must pass levels of 1 or more;
		// GetCityNameFromLevel clamps before calling it. For example, with 43 sprites, level 45
		// gives (44 % 43) = 1, the second member.
		return (EType)((level - 1) % cities.Length);
	}

	public EType GetCityTypeFromCurLevel()
	{
		return GetCityTypeFromLevel(Level);
	}

	/// <summary>
	/// Uses the same formula as GetCityTypeFromLevel, so the sprite index always matches the city
	/// type for the current level.
	/// </summary>
	public int CurrentCityIndex
	{
		get
		{
			return (Level - 1) % cities.Length;
		}
	}

	/// <summary>
	/// Compares TotalExp strictly against the next city's threshold, so reaching the exact amount
	/// is not enough.
	/// </summary>
	public bool IsExpRequirementAchieved
	{
		get
		{
			return RootGame.Instance.TotalExp > ExpRequirementForNextCity;
		}
	}

	/// <summary>
	/// Compares the enemy's current stage strictly against the next city's stage count. For
	/// example, at Level 1 this needs stage 6 or higher.
	/// </summary>
	public bool IsStagesRequirementAchieved
	{
		get
		{
			return RootGame.Instance.Enemy.Stage > StagesCountRequirementForNextCity;
		}
	}

	/// <summary>
	/// Uses the requirement for Level + 1, the city the player is trying to reach, not the current
	/// city.
	/// </summary>
	public double ExpRequirementForNextCity
	{
		get
		{
			return GetExpRequirementForCity(Level + 1);
		}
	}

	public int StagesCountRequirementForNextCity
	{
		get
		{
			return GetStagesCountRequirementForCity(Level + 1);
		}
	}

	public string CurrentCityName
	{
		get
		{
			return GetCityNameFromLevel(Level);
		}
	}

	/// <summary>
	/// Computed from Level + 1, so it wraps and gains a suffix exactly as the current name will
	/// after advancing.
	/// </summary>
	public string NextCityName
	{
		get
		{
			return GetCityNameFromLevel(Level + 1);
		}
	}

	/// <summary>
	/// Gives the number of completed passes through the cities, the same number that
	/// GetCityNameFromLevel appends. For example, with 43 sprites, level 44 gives 1.
	/// </summary>
	public int LevelCity
	{
		get
		{
			return (Level - 1) / cities.Length;
		}
	}

	/// <summary>
	/// Has no backing field: the value lives in RootBase.GP.Combat.CityLevel. A change made
	/// directly to that value does not reach the UI until this setter or UpdateUI runs.
	/// </summary>
	public int Level
	{
		get
		{
			return RootBase.GP.Combat.CityLevel;
		}
		set
		{
			// Values below 1 are stored as 1, keeping every modulo and division in this class
			// non-negative.
			value = Math.Max(value, 1);

			RootBase.GP.Combat.CityLevel = value;
			// Runs after the value is stored, so CurrentCityName and CurrentCityIndex read the new
			// level.
			UpdateUI();

			// Level 1 is skipped, so Reset and clamped writes send no event. Any value above 1 is
			// reported, even if it equals the previous level. The name sent is that of the newly
			// stored level.
			if (value > 1)
				AnalyticsEvents.Send("new_city_transition", new string[] {"city_name", "city_level", "experience", "gold_bars", "platinum_bars"},
					new object[] {CurrentCityName, value, RootGame.Instance.Exp, RootGame.Instance.Gold, RootGame.Instance.PlatinumBars});
		}
	}

	public string Description
	{
		get
		{
			// Looked up from the wrapped city type, so later passes reuse the same text as the
			// first.
			return _description[GetCityTypeFromLevel(Level)];
		}
	}
}
