/*
 * Fills a list of tips and jokes on Awake, builds a Pattern over it and blanks the text;
 * ShowRandomTip then shows the entry at the index that Pattern.Next returns.
 */
using UnityEngine;
using System.Collections;

class RandomTip:MonoBehaviour
{
	
	public ArrayList tipArray = new ArrayList();
	Pattern pattern = new Pattern();
	
	void Awake()
	{
				
		tipArray.Add( "The life of a chicken is never an easy one...." );
		// Each \n splits a heading or setup from the rest of the text onto a second line.
		tipArray.Add( "TIP:\nTo speed up chicken tap the boost button in the top center of the screen." );
		tipArray.Add( "TIP:\nRoad combos without chicken turning around will increase the score multiplier." );
		tipArray.Add( "TIP:\nTap boxes to remove them." );
		tipArray.Add( "TIP:\nDizzy some enemies by tapping them." );

		tipArray.Add( "TIP:\nThe chicken's footprints will show which road is part of a combo." );
		tipArray.Add( "TIP:\nThe chicken coop will appear when the level objective has been reached." );
		
		tipArray.Add( "Bee stings hurt..." );
		
		//jokes? :p
		tipArray.Add( "No eggs were eaten during the making of this game." );
		tipArray.Add( "Why did the chicken cross the road?\nBecause the rooster egged her on." );
		tipArray.Add( "Did you hear the one about the egg?\nIt's not all it's 'cracked' up to be" );
		tipArray.Add( "Why did the chicken lay her eggs on a axe?\nShe wanted to hachet" );
		tipArray.Add( "Why did the chicken cross the road halfway?\nShe wanted to lay it on the line." );
		// The Pattern is built only after every entry has been added, so it receives the full
		// list; this replaces the instance created with the field.
		pattern = new Pattern( tipArray );
		
		//turn it off from the guiText inspector, otherwise it won't ever really turn it off
		guiText.text = string.Empty;	
	}

	public void ShowRandomTip()
	{
		// The cast holds because Awake adds only strings; Next must return an index below
		// tipArray.Count, or the ArrayList indexer throws.
		string theTip = (string)tipArray[ pattern.Next() ];
		
		guiText.text = theTip;
	}
}
