/*
 * Maps a skill-trainer type to a fixed backstory string by testing the value against each type in
 * turn and returning at the first match. A value that matches none of the tests gets the fallback
 * text instead. The strings are returned exactly as written, spacing and typographic apostrophes
 * included.
 */
using UnityEngine;

public static class SkillTrainerUtils
{
	#region Methods
	
	public static string GetDescription (SkillTrainer.EType type)
	{
        // BearGrills: raised to build his own shelter, he mentors shelter building.
        if (type == SkillTrainer.EType.BearGrills)
        {
            return "Bear grew up in Scotland to a Mother and Father that eschewed any type of traditional housing.  Bear was taught at an early age that if he wanted shelter he needed to build it with his own two hands. He began with small lean-to’s in the woods behind the home that his father built. Bear quickly graduated to more advanced structures and was confident building shelter in any type of environment that he found himself in. He will be your guide and mentor as you learn the methods of shelter building.";
        }

        // MickeyHawk: learned foraging on fishing and hunting trips and fetches anything in need.
        if (type == SkillTrainer.EType.MickeyHawk)
		{
            return "Mickey has always been inclined towards nature and organic substances. His love for foraging dates back to the period when he went fishing and hunting with his father. If anything, foraging taught him how to survive in the toughest of situations. Least to say, he is your guy when it comes to fetching anything in an hour of need.";
        }

        // DaveCanters: grew up loving water and now works in water filtration.
        if (type == SkillTrainer.EType.DaveCanters)
        {
            return "Splashing through puddles, making paper boats and dancing in the rain, Dave spent his childhood in that innocence. As he grew, his camaraderie with water did too. Dave now works in the water filtration department. He caters to the needs of uncountable households and returns home with a baggage of love which comes from serving others.";
        }

        // MarsPepsim: lost his father to fire and became a fire maker.
        if (type == SkillTrainer.EType.MarsPepsim)
        {
            return "A small-town boy, with dreams of becoming a fire fighter, Mars found his solace in fire making. Having lost his father in a fire, he wanted to combat the fire that took his father away from him. Life had planned differently; he became a fire maker instead. He now believes the thing that took his most valued relation from him could also serve as a new hope and direction to the ones lost.";
        }

        // JonRambone: once afraid of blood, he became a celebrated hunter.
        if (type == SkillTrainer.EType.JonRambone)
        {
            return "In adolescence, holding a spear or an axe meant a great deal to him. He would cringe at the sight of blood. Little did he know then he would turn out to be one of the greatest hunters of all time. Mothers tell their children the tales of his bravery, perseverance and resilience. Jon doesn’t think of hunting as the bread and butter for his family, but as a passion.";
        }

        // DavieHowzer: the boy called little doctor who became a first aid trainer.
        if (type == SkillTrainer.EType.DavieHowzer)
        {
            return "His mother called him the little doctor when he was in his early teens. Davie always had the heart for the ones in suffering and agony. He often told his mother he would one day build a hospital to treat theirailments. The dream of his own hospital didn’t see light of the day but his passion for serving others still crowns. He is now one of the finest first aid trainers around.";
        }

        // LesStrider: separated from his family as a child, he is now a land orienteer.
        if (type == SkillTrainer.EType.LesStrider)
        {
            return "Les hadn’t had the joy of having a fun filled childhood. He got separated from his family when they were on a convoy. He walked and fought for days to reach his family, yet he couldn’t. The roads, the paths, were all unfamiliar; his little mind couldn’t comprehend the complexities of nature. As a land orienteer he now propagates in alien lands, in deserted and unfamiliar terrains, looking for clues and people to assist.";
        }

        // DickGatlin: a sword forger's son who forges sharp weapons himself.
        if (type == SkillTrainer.EType.DickGatlin)
        {
            return "He grew up chasing after chickens and seeing his father forge the finest of swords for the high lords. Forging sharp weapons was a craftsmanship, his blood he had acquired from his father.  He once helped his father carve an exquisite steel sword and ever since then, his heart has been set upon this field.  You know where exactly to knock when you are looking for excellence in work, sharpness in metal and hardness in your weapon.";
        }

        // DanDefoe: a goldsmith's son with the negotiation skills for bartering.
        if (type == SkillTrainer.EType.DanDefoe)
        {
            return "Dan has always been a top-notch adviser in complex family matters. His plotting skills, his negotiation skills and his strong headedness has led him a long way into bartering. He had his profession sorted for him by his father, who was a goldsmith in his days. Dan is a born artist; his unmatched skills of convincing people into buying from him date back to his youth, when he sold his possessions in exchange of gifts for his family on every Christmas.";
        }

        // BABarracuda: slept in old cars as a boy and now repairs vehicles.
        if (type == SkillTrainer.EType.BABarracuda)
        {
            return "His family called him Bar when he was a young boy. Bar often found himself sleeping in deserted alleys in old cars and garages after having played all day long. Who would’ve known that Bar would eventually make a living out of repairing the vehicles he once used to sleep in. Bar knows his job a little too well, he often finds comfort by working on vehicles until he passes out from fatigue only to begin again the next day.";
        }

        // SunZoo: known for mental strength and never giving up in a fight.
        if (type == SkillTrainer.EType.SunZoo)
        {
            return "His mother once told him he was named Sun because she wanted him to have a strong, powerful personality that would impact others and give them hope. Sun Zoo has never cried under melancholy, let alone give up during a fight. His mental strength is his forte, he could move mountains if he had to with his strong headedness.";
        }

        // IamMagellin: a nomad-raised voyager who teaches water navigation.
        if (type == SkillTrainer.EType.IamMagellin)
        {
            return "Iam has travelled the world searching for experience in all forms of water navigation. Ever since he was a child, he went on voyages with his nomadic family. When other kids were playing video games, he made friends with marine life and played with various forms of navigation equipment. He is often found quoting, he didn’t choose marine life; marine life chose him. Marine navigation is a true passion, one that he enjoys passing on to those he deems worthy.";
        }

        // TimBlutooth: learned many languages, which shaped his career and life.
        if (type == SkillTrainer.EType.TimBlutooth)
        {
            return "His mother tongue was English, his father spoke Latin and French and school taught him German. Tim from a very early age learned these languages and later went to study Hebrew and Persian. He is quite the literary sort when you see him at first. Language has helped him find his passion, career, life and love eventually.";
        }

        // RayGipper: a born leader who can lead any group to its goals.
        if (type == SkillTrainer.EType.RayGipper)
        {
            return "Dogma, charisma, compassion and modesty are in his blood. Ray from a very young and tender age displayed leadership qualities. His ever so supportive family nurtured him into a true. From leading small group discussions in class to leading huge projects at his company, he has left many people awe struck. There is not a group small or large that he cannot lead to accomplish their goals.";
        }

        // Reached by any value that matches none of the tests above.
        return "Insane man";
	}
	
	#endregion
}
