namespace example
{
    
    using data;
    
    using game;
    
    using main;
    
    using bririlin.unity.graphics;
    
    /// <summary>
    /// The host's part: sprite sheets, a save and a map with a resident, then one z-list drawn
    /// </summary>
    public class Program
    {
        
        public static void  Main(string[] args)
        {
            AppData app = CreateApp();
            Graphics g = new Graphics();
            Add(app, 0, 19, 0, 40, 0, 0, 60, 40, 0, 0, 255);
            Add(app, 0, 14, 0, 30, 0, -1234, 30, 10, 0, 0, 255);
            Add(app, 0, 1, 0, 20, 0, 5, 30, 45, 0, 0, 255);
            Add(app, 0, 2, 101, 10, 0, 0, 0, 30, 0, -1, 255);
            Add(app, 0, 18, 0, 5, Graphics.GetColorOfRGB(0, 0, 128), 0, 16 << 16 | 8, 4 << 16 | 6, 0, 0, 128);
            app.Zsort(0);
            app.DrawZSortObjects(g, 0, -1);
            foreach (string line in g.log_)
            {
                System.Console.WriteLine(line);
            }
            app.RemoveHuman((Human) app.allHumans_.ElementAt(0));
            System.Console.WriteLine("humans: " + app.allHumans_.Size());
        }
        
        /// <summary>
        /// AppData as the host leaves it after loading: sheets, a high-quality save, a 3x3 map whose chip [1][1]
        /// holds a building of model 0, and a human living in it
        /// </summary>
        public static AppData CreateApp()
        {
            AppData app = new AppData();
            app.resCom_ = new ResourceManager(Sebs(4, 46, 8, 12), new Image[] {new Image("com")});
            app.resBody_ = new ResourceManager(Sebs(AppData.BODY_PARAMS.Length, 4, 20, 40), new Image[] {new Image("body0"), new Image("body1")});
            app.resChip_ = new ResourceManager[] {new ResourceManager(Sebs(1, 1, 60, 30), new Image[] {new Image("chip")})};
            app.save_ = new SaveData();
            app.save_.ints[2] = 1;
            app.save_.strs[0] = "Taro";
            app.save_.strs[1] = "Yamada";
            app.map_ = new Map(3, 3, 1);
            app.chipModels_ = new ChipModel[] {new ChipModel(32768, 10)};
            MapChip chip = app.map_.mapchips_[1][1];
            chip.building_ = new Building();
            app.map_.modelTable_[0].AddElement(chip.building_);
            Human human = app.CreateHuman(0, 1);
            human.mapChip_ = chip;
            human.x_ = chip.drawX_ + 30;
            human.y_ = chip.drawY_ + 15;
            human.workshop_ = chip.building_;
            chip.building_.human_ = human;
            return app;
        }
        
        /// <summary>
        /// sebNum animations of frameNum frames, each frame one w x h sprite standing on its draw point, cut from image 0
        /// </summary>
        public static Seb[] Sebs(int sebNum, int frameNum, int w, int h)
        {
            Seb[] sebs = new Seb[sebNum];
            for (int s = 0; s < sebNum; s++)
            {
                int[][][] frames = new int[frameNum][][];
                for (int f = 0; f < frameNum; f++)
                {
                    frames[f] = new int[][] {new int[] {0, 0, f * w, s * h, w, h, 0, -h, 0, 0}};
                }
                sebs[s] = new Seb(frames);
            }
            return sebs;
        }
        
        /// <summary>
        /// Appends one record to a z-list
        /// </summary>
        public static void  Add(AppData app, int zlist, params int[] record)
        {
            record.CopyTo(app.gameObjects_[zlist][app.gameObjectSize_[zlist]++], 0);
        }
    }
}
