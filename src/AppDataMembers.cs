/*
 * Holds the state that drawing shares: fixed-size z-lists of ten-int draw records with a fill
 * count per list, the human lists, the map, and resource managers whose sebs give sprite records
 * per frame. The draw helpers read a seb's sprites for one frame and draw each one from an image.
 * Humans come from the body sheet, chosen by character index. Partial sprites have their width
 * cut, and gauges draw the empty frame and then the full frame under a clip.
 */
namespace main
{
    
    using data;
    
    using form;
    
    using game;
    
    using java.util;
    
    using bririlin.unity.graphics;
    
    /// <summary>
    /// AppData の状態と、描画で使う補助処理
    /// </summary>
    public partial class AppData
    {
        
        // z リストの数とそれぞれの最大数
        public const int GAME_OBJECT_LIST_NUM = 3;
        
        /// <summary>
        /// Each list holds at most this many records, so an append at a fill count of 256 indexes
        /// past the array and throws.
        /// </summary>
        public const int GAME_OBJECT_MAX = 256;
        
        // resCom_ の seb
        public const int RESCOM_SEB_FUKIDASHI = 1;
        
        public const int RESCOM_SEB_LIFE_GAUGE = 2;
        
        public const int RESCOM_SEB_EXP_GAUGE = 3;
        
        public static readonly int COLOR_SELECT_BG = Graphics.GetColorOfRGB(0, 0, 0);
        
        // 体画像の seb ごとのパラメータ（GetBodyFrame の上のコメント参照）
        public static readonly int[][] BODY_PARAMS = {new int[] {0, 4, 4, 0, 1, 0}, new int[] {0, 6, 3, 1, 0, 0}};
        
        private static System.Random random_ = new System.Random();
        
        private static float[] getInscribedCircle_result = new float[3];
        
        private static float[] getCircumscribedCircle_result = new float[3];
        
        private static float[] getEscribedCircle_result = new float[3];
        
        // ゲーム読込までは null
        public SaveData save_;
        
        // [0] 種類, [1] id, [2] 深度, [3] seb か値, [4] フレーム, [5] x, [6] y, [7] 色, [8] レイヤーか追加値, [9] アルファ 255:不透明
        public int[][][] gameObjects_ = new int[GAME_OBJECT_LIST_NUM][][];
        
        /// <summary>
        /// This is the number of filled records in each z-list; records from this index on are
        /// stale or zeroed and are not part of the list.
        /// </summary>
        public int[] gameObjectSize_ = new int[GAME_OBJECT_LIST_NUM];
        
        public Vector allHumans_ = new Vector();
        
        // 人の種類ごと
        public Vector[] humans_ = {new Vector(), new Vector(), new Vector()};
        
        public Map map_;
        
        public ChipModel[] chipModels_;
        
        public ResourceManager resCom_;
        
        public ResourceManager resGame_;
        
        public ResourceManager[] resChip_;
        
        public ResourceManager resGadget_;
        
        public ResourceManager[] resEquipAction_;
        
        public ResourceManager resBody_;
        
        public ResourceManager resBattle_;
        
        public ResourceManager resFlight_;
        
        public ResourceManager resStgObj_;
        
        public ResourceManager resWorld_;
        
        public FrmGame frmGame_ = new FrmGame();
        
        public FrmAction frmAction_ = new FrmAction();
        
        // 戦闘員を表示する画面までは null
        public Vector viewFighters_;
        
        public Vector viewFighters2_;
        
        // {int[] script, JInteger popId, String popMsg}
        public Vector popupScriptBuffer_ = new Vector();
        
        // エフェクト
        public Vector objects_ = new Vector();
        
        public MotionSetData[] motionSetData_;
        
        private int[] compositeRect_ = new int[4];
        
        private short[] compositeRectShort_ = new short[4];
        
        private int[] getContainRect_tmp = new int[4];
        
        /// <summary>
        /// Every record is allocated up front, 3 lists of 256 records of 10 ints each, so an append
        /// only copies values.
        /// </summary>
        public AppData()
        {
            for (int i = 0; i < GAME_OBJECT_LIST_NUM; i++)
            {
                gameObjects_[i] = new int[GAME_OBJECT_MAX][];
                for (int j = 0; j < GAME_OBJECT_MAX; j++)
                {
                    gameObjects_[i][j] = new int[10];
                }
            }
        }
        
        /// <summary>
        /// The min applies first and the max second, so when min exceeds max the result is max:
        /// Clamp(5, 10, 3) gives ClampMax(10, 3) = 3.
        /// </summary>
        public static int Clamp(int v, int min, int max)
        {
            return ClampMax(ClampMin(v, min), max);
        }
        
        public static int ClampMin(int v, int min)
        {
            return v < min ? min : v;
        }
        
        public static int ClampMax(int v, int max)
        {
            return v > max ? max : v;
        }
        
        /// <summary>
        /// 0 から n - 1 の乱数
        /// </summary>
        public static int Random(int n)
        {
            // As with System.Random.Next, an n of 0 gives 0 and a negative n throws.
            return random_.Next(n);
        }
        
        public void  DrawHuman(Graphics g, int x, int y, int seb, int frame, Character chara)
        {
            DrawHuman(g, x, y, seb, frame, chara.charaIndex_);
        }
        
        /// <summary>
        /// GetBodyFrame first turns the motion frame into a frame of the body seb, then each sprite
        /// of that frame is drawn in array order, all from the body image at charaIndex.
        /// </summary>
        public void  DrawHuman(Graphics g, int x, int y, int seb, int frame, int charaIndex)
        {
            int[][] sprites = resBody_.seb[seb].GetSprites(GetBodyFrame(seb, frame));
            for (int l = 0; l < sprites.Length; l++)
            {
                DrawSebImage(g, x, y, sprites[l], resBody_.img[charaIndex]);
            }
        }
        
        public void  DrawResident(Graphics g, int x, int y, int seb, int frame, int charaIndex)
        {
            DrawHuman(g, x, y, seb, frame, charaIndex);
        }
        
        /// <summary>
        /// 吹き出し
        /// </summary>
        public void  DrawFukidashi(Graphics g, int x, int y, int frame, int layer)
        {
            resCom_.DrawSeb(g, x, y, RESCOM_SEB_FUKIDASHI, frame, layer);
        }
        
        /// <summary>
        /// 各スプライトの幅を value / max に切って描画
        /// </summary>
        public void  DrawSeb(Graphics g, int x, int y, Seb seb, Image[] img, int frame, int value, int max)
        {
            foreach (int[] sp in seb.GetSprites(frame))
            {
                // A negative image index marks a sprite with nothing to draw, and skipping it
                // keeps img from being indexed with it.
                if (sp[1] < 0)
                {
                    continue;
                }
                // Multiplying before dividing keeps precision: a width of 46 at value 3 of max 4
                // gives 138 / 4 = 34 pixels, while a max of 0 throws DivideByZeroException.
                g.DrawImage(img[sp[1]], x + sp[6], y + sp[7], sp[2], sp[3], sp[4] * value / max, sp[5]);
            }
        }
        
        /// <summary>
        /// ゲージ フレーム 0:空, 1:満
        /// </summary>
        public void  DrawGauge(Graphics g, int x, int y, int w, int value, int max, Seb seb)
        {
            // Values above max show a full gauge, so 150 of 100 draws as 100.
            value = ClampMax(value, max);
            seb.DrawFrame(g, x, y, resCom_.img, 0);
            // The clip starts at x and spans the filled share of w, so w 40 with value 30 of max
            // 40 gives 30 pixels; the tall band leaves height uncut, and PopClip must follow the
            // full frame so later drawing is not cut by it.
            g.ClipRect(x, 0, w * value / max, 1024, true);
            seb.DrawFrame(g, x, y, resCom_.img, 1);
            g.PopClip();
        }
    }
}
