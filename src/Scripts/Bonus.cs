/*
 * A pickup placed at a given point with one of five random types. It is removed when the player's
 * position falls inside it, and GameCore applies the type's effect on that removal.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using System.Collections.ObjectModel;
namespace SelreFen
{
	public class Bonus : Sprite
	{
		public const int BONUS_GUN = 4;
		public const int BONUS_MISSILE = 0;
		public const int BONUS_BOMB = 3;
		public const int BONUS_MINE = 1;
		public const int BONUS_LIFE = 2;
		public int type = 0;
		
		public Bonus(float x, float y)
		{
			this.x = x;
			this.y = y;
			tx = 3;
			ty = 11;
			
			// Next(5) yields 0..4, one value per constant above, and the tile column becomes 3..7
			// so each type shows its own icon.
			type = Sprite.r.Next(5);
			
			tx += type;
		}
		
		public override int update(Buttons b, int scroll, Sprite player, TiledMax.Map map, Collection<Sprite> particle, Collection<Sprite> playerfire, Collection<Sprite> fire, Collection<Sprite> enemy)
		{
			if (pointInSprite(player.x, player.y)) return UPDATE_DIED;
			return base.update(b, scroll, player, map, particle, playerfire, fire, enemy);
		}
	}
}
