/*
 * Maps a partner type to a fixed backstory string by testing the value against each type in turn
 * and returning at the first match. A value that matches none of the tests gets the fallback text
 * instead. The strings are returned as written, including their typographic apostrophes.
 */
using UnityEngine;

public static class PartnerUtils
{
	#region Methods
	
	public static string GetDescription (Partner.EType type)
	{
        // Vadra: a sarcastic, crooked youth who became a feared soldier for his people.
        if (type == Partner.EType.Vadra)
        {
            return "While growing up, he wasn’t admired by most, owing to his crooked personality. Ask him a simple question and he would baffle you with the most sarcastic and often nasty comments. Least did he know, he would one day fight for the lives of his people as a feared soldier.";
        }

        // Grimson: a backyard wrestler and boxer whose fighting spirit earns him a place in
        // battle.
        if (type == Partner.EType.Grimson)
        {
            return "Playing in the backyards was his favorite pastime. He not only wrestled with his siblings but also fought valiantly in the boxing ring. Although he grew up to be a great boxer, he didn’t always want to be one. He is loved by a few, liked by many and hated by none. His boxing skills and warrior like spirit have earned him a place in any battle he is interested in.";
        }

        // StormOwl: a food-loving hunter and arm-wrestling champion with a fighter's strength.
        if (type == Partner.EType.StormOwl)
		{
            return "Food is his life and he lives to eat. Hunting, foraging and berry picking are some of his hobbies. He has the muscle strength of a fighter. He has won many arm wrestling championships, and before breaking bones on the battlefield, he broke them in wrestling matches.";
        }

        // FlyingFox: a charming former fire fighter whose sixth sense warns him of danger.
        if (type == Partner.EType.FlyingFox)
        {
            return "Fox is an absolute charmer and was quite the ladies’ man before becoming a fire fighter. Brave hearted with a knack for fighting and has a killer sixth sense that can detect danger before it occurs which often gives him the drop on his enemies";
        }

        // BlueMan: a blunt, sharp-tongued axe and blade fighter who is condescending with
        // strangers.
        if (type == Partner.EType.BlueMan)
		{
            return "Blue is by far the most genuine guy you may come across, with a tongue as sharp as his axe and the audacity of speaking his mind. Blue often has a condescending streak with people he has just met which sometimes leads to trouble. He carries sharp blades and knows how to use them well.";
        }

        // MasterX: a retired, decorated commando and all-round mastermind.
        if (type == Partner.EType.MasterX)
        {
            return "He undoubtedly like his name is a true mastermind, a jack of all trades. Even as a child he had the intelligence of a learned person. He is a decorated commando in several branches of military service and though retied looks for battle in the darkest of situations with valor on his face.";
        }

        // LoneWolf: a jungle-dwelling stealth fighter who is rumoured to have slain an army alone.
        if (type == Partner.EType.LoneWolf)
        {
            return "Lonewolf is not an ordinary fighter, he seeks refuge in the deepest of jungles and is the knack for stealth is unmatched. It is rumored that he once slaughtered an entire army alone without them even knowing who it was that brought them to their demise.";
        }

        // DeadSoul: an orphan who now serves in the military and is hardened by war.
        if (type == Partner.EType.DeadSoul)
        {
            return "Bruce aka dead soul was hurled into an array of heart-wrenching scenarios at a very tender age. Being raised in an orphanage, he chose his own family, who he now shares a close connection with. He works for the military, fighting for his country while dealing with the adversities of war, which has made him stronger and more resilient.";
        }

        // MrGrimm: a rugged militia member who guards his land.
        if (type == Partner.EType.MrGrimm)
        {
            return "His face does carry a grim expression but his ruggedness makes him a predator for anybody who casts an evil eye on his land. He joined the militia at a young age and rekindled his warrior spirit in an attempt to rise above the mediocracy of the modern world.";
        }

        // Grund: a former beating victim who now breaks enemy jaws with a smile.
        if (type == Partner.EType.Grund)
        {
            return "Grund was often at the receiving end of many a beating, one of which even broke his jaw. Those incidents eventually awakened the warrior within him. He never learnt to go easy and now faces every intense situation with a smile stretched across his face. Grund now loves breaking jaws in the battlefield but this time the enemies of his country are at the receiving end.";
        }

        // Valu: a weapon forger who also knows how to use what he makes.
        if (type == Partner.EType.Valu)
        {
            return "Life has not been easy on Valu and that is how he learned to defend what’s right. He forges the finest of weapons, and word has it, he knows a thing or two about using them as well. Valu is synonymous to valor when it comes to war.";
        }

        // Glebe: a street warrior who put his plans to join the military on hold.
        if (type == Partner.EType.Glebe)
        {
            return "He was often caught battling in the school fields. It was through his hustle and strenuous life that he rekindled the warrior within him. He is now a premier street warrior having put his plans on joining the military on hold when the world went to hell.";
        }

        // Murmas: a climber and explorer whose tales reach the Himalayas.
        if (type == Partner.EType.Murmas)
        {
            return "Stones were hurled at him, thorns were laid in his way, yet he fought these challenges and rose stronger and better. He now excels at everything from climbing the highest of peaks to exploring the farthest of Earth’s corners. Tales of his gallantry echo in the peaks of The Himalayas.";
        }

        // Zadra: a shy boy who was shaped by war into a leading warrior.
        if (type == Partner.EType.Zadra)
        {
            return "Zadra was a shy little boy who knew nothing of the atrocities of this cruel world, but soon that was all to change. He was introduced to the concept of war and battle as a child. These circumstances molded him into a fighter who rose from the ashes; a warrior who was truly unmatched in his abilities. Valor runs through his blood, and he is now regarded as one of the best warriors of his time.";
        }

        // Baharg: a bullied teen who grew into a patient and dreaded fighter.
        if (type == Partner.EType.Baharg)
        {
            return "Baharg got the reputation of being a push over in his early teens. He was bullied a lot in the school fields, however, he did not let this defeat him. If anything, those bullies taught him how to be more patient, enduring and persistent. He is now equipped with the skills that make him the most dreaded warrior on the battlefield.";
        }

        // Darkmo: a boy who turned to fighting for his country after his father's death.
        if (type == Partner.EType.Darkmo)
        {
            return "Underneath his hard icy exterior, Darkmo was a small innocent boy. After the tragic demise of his father, the purpose of his life had changed. He now fights in the name of freedom and honor for his country, in order to save others from the pain he had to endure.";
        }

        // Catli: a would-be writer who became a master sword forger.
        if (type == Partner.EType.Catli)
        {
            return "Catli had an interesting yet appalling childhood. Having dreamt of being a renowned writer, but he found love forging the best swords in town. His unparalleled skills with the blade make him the greatest warrior of his time.";
        }

        // Amax: torn between artillery and stone carving, he fights against tyranny.
        if (type == Partner.EType.Amax)
        {
            return "Amax's burning passion for artillery had him perplexed for years, as he was torn between joining the army and following the footsteps of his ancestors to become a stone carver. Being born in an age of oppression & tyranny, he swore to create a new world for his children; a world free of tyrants.";
        }

        // Orewall: a warrior out of his grandmother's tales who guards his companions.
        if (type == Partner.EType.Orewall)
        {
            return "Orewall often slept in front of the cinders while listening to his grandmother's stories. Little did he know, he would grow up to be one of the warriors from her tales, a warrior who could scare away his enemies with a mere whisper. Under his watch, his companions can breathe a sigh of relief.";
        }

        // GreenBlue: the text names him Rhizwag and describes a short temper turned against
        // opponents.
        if (type == Partner.EType.GreenBlue)
        {
            return "Rhizwag was a fine young lad and had been named Green Blue because of his temperament issues. He would often break things and slam doors to relief his stress. Having channeled his energy in a positive direction, now he slams his opponents in battle.";
        }

        // Reached by any value that matches none of the tests above.
        return "Insane man";
	}
	
	#endregion
}
