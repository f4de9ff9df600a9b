/*
 * MapChip is a map tile holding its diamond's drawing origin, the building on it (null until one
 * is set) and a model type; the getters return these fields unchanged.
 */
namespace game
{
    /// <summary>
    /// マップチップ 60x30 のひし形
    /// </summary>
    public class MapChip
    {
        // ひし形の左上
        public int drawX_;
        
        public int drawY_;
        
        public Building building_;
        
        public int modelType_;
        
        public Building GetBuilding()
        {
            return building_;
        }
        
        public int GetModelType()
        {
            return modelType_;
        }
    }
}
