/*
 * Each test starts from the app Program.CreateApp builds (a 3x3 map, a human living in the
 * building at chip [1][1], high quality) and from a Graphics that logs its calls. The tests drive
 * AppData methods and compare the logged lines or the returned values with worked expectations.
 * xUnit creates a new instance of the class for every Fact, so changes one test makes to app_ or
 * g_ never reach another.
 */
namespace tests
{
    
    using System.Linq;
    
    using data;
    
    using example;
    
    using game;
    
    using main;
    
    using bririlin.unity.graphics;
    
    using Xunit;
    
    public class AppDataTests
    {
        
        private AppData app_ = Program.CreateApp();
        
        private Graphics g_ = new Graphics();
        
        /// <summary>
        /// Keeps the lines whose colour text contains color and cuts each at its first ')',
        /// dropping the mode, flip and depth. "FillRect(2, 2, 1, 4) color=40ff80 mode=..." becomes
        /// "FillRect(2, 2, 1, 4)". With "" every line matches.
        /// </summary>
        private string[] Drawn(string color)
        {
            return g_.log_.Where(l => l.Contains("color=" + color)).Select(l => l.Substring(0, l.IndexOf(')') + 1)).ToArray();
        }
        
        [Fact]
        public void  DrawZSortObjects_DrawsEveryObjectTypeAtItsDepth()
        {
            // 33 animations of 2 frames each, with two images, so every animation index from 0 to
            // 32 exists.
            ResourceManager sheet = new ResourceManager(Program.Sebs(33, 2, 8, 8), new Image[] {new Image("a"), new Image("b")});
            app_.resGame_ = app_.resGadget_ = app_.resBattle_ = app_.resFlight_ = app_.resStgObj_ = app_.resWorld_ = sheet;
            app_.resEquipAction_ = new ResourceManager[] {sheet};
            app_.frmAction_.allFighters_.AddElement(new battle.Fighter(0));
            ((Human) app_.allHumans_.ElementAt(0)).powerMax_ = 10;
            for (int t = 0; t <= 25; t++)
            {
                // Record fields: [0] type, [2] z. Types 2, 9 and 24 get their own values in fields
                // [1], [4] and [8].
                Program.Add(app_, 0, t, t == 2 ? -1 : t == 24 ? 101 : 0, t, 0, t == 9 ? 15 : 0, 40, 40, 0, t == 2 ? -1 : 0, 255);
            }
            app_.DrawZSortObjects(g_, 0, -1);
            for (int t = 0; t <= 25; t++)
            {
                // The leading space stops "depth=12" from counting as depth 2. So each type must
                // draw at least one call at a mesh depth equal to its own z.
                Assert.Contains(g_.log_, l => l.EndsWith(" depth=" + t));
            }
        }
        
        [Fact]
        public void  DrawZSortObjects_SkipsByTypeBitsAndDrawsTranslucentRecordsWithTheirAlpha()
        {
            // 1 << 16 | 2 packs the pair (1, 2) and 3 << 16 | 4 packs (3, 4). The expected
            // FillRect(1, 3, 2, 4) shows they give x 1 with width 2 and y 3 with height 4.
            Program.Add(app_, 0, 18, 0, 1, 0, 0, 1 << 16 | 2, 3 << 16 | 4, 0, 0, 128);
            // The expected mode is 1/100/155 for alpha 1100, and 155 is 255 − 100. Field [4] = 1
            // turns the same box, x 1..3 and y 3..7, into a triangle.
            Program.Add(app_, 0, 18, 0, 2, 0, 1, 1 << 16 | 2, 3 << 16 | 4, 0, 0, 1100);
            Program.Add(app_, 0, 19, 0, 3, 0, 0, 0, 0, 0, 0, 255);
            // With the mask 1 << 18 the two type-18 records are drawn and the type-19 record is
            // not.
            app_.DrawZSortObjects(g_, 0, 1 << 18);
            Assert.Equal(new string[] {"FillRect(1, 3, 2, 4) color=000000 mode=0/128/0 flip=0 depth=1", "FillTriangle(1, 7, 3, 3, 3, 7) color=000000 mode=1/100/155 flip=0 depth=2"}, g_.log_);
            // The render mode must be back at the graphics' starting 0/255 after the translucent
            // records.
            Assert.Equal(0, g_.GetRenderModeOperator());
            Assert.Equal(255, g_.GetRenderModeSrcRatio());
            g_.log_.Clear();
            g_.SetRenderMode(1, 100, 155);
            // With the graphics set to mode 1/100/155 and the mask -1, exactly three lines are
            // logged, all at depth 3, the z that only the type-19 record has.
            app_.DrawZSortObjects(g_, 0, -1);
            Assert.Equal(3, g_.log_.Count);
            Assert.All(g_.log_, l => Assert.EndsWith("depth=3", l));
            app_.DrawSebImage(g_, 10, 20, new int[] {0, 0, 1, 2, 3, 4, 5, 6, 1, 1}, new Image("x"));
            g_.FillRect(0, 0, 1, 1);
            Assert.Contains("flip=3", g_.log_[3]);
            Assert.Contains("flip=0", g_.log_[4]);
        }
        
        [Fact]
        public void  DrawZSortObjects_HidesHiddenHumansAndFadesThoseAtAChipOfModelType4()
        {
            Human human = (Human) app_.allHumans_.ElementAt(0);
            // Model type 4 on the resident's chip, with high quality, is expected to draw the
            // human with mode 1/0/255.
            human.mapChip_.modelType_ = 4;
            Program.Add(app_, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 255);
            app_.DrawZSortObjects(g_, 0, -1);
            // With a nonzero hideCount_, the second pass must log nothing.
            human.hideCount_ = 1;
            app_.DrawZSortObjects(g_, 0, -1);
            human.hideCount_ = 0;
            // At quality 0 the same chip gives the plain mode 0/255/0, so the three passes log two
            // lines.
            app_.save_.ints[2] = 0;
            app_.DrawZSortObjects(g_, 0, -1);
            Assert.Equal(2, g_.log_.Count);
            Assert.Contains("mode=1/0/255", g_.log_[0]);
            Assert.Contains("mode=0/255/0", g_.log_[1]);
        }
        
        [Fact]
        public void  Zsort_QuickAndBubbleGiveTheSameDepthOrder()
        {
            // Seed 1 makes the 60 depths in 0..7 the same on every run.
            System.Random random = new System.Random(1);
            for (int i = 0; i < 60; i++)
            {
                int depth = random.Next(8);
                // The same records go to lists 0 and 1, and field [1] holds the insertion index.
                // Each list needs room for 60 records.
                Program.Add(app_, 0, 0, i, depth, 0, 0, 0, 0, 0, 0, 255);
                Program.Add(app_, 1, 0, i, depth, 0, 0, 0, 0, 0, 0, 255);
            }
            app_.Zsort(0);
            // Sorts list 0 with the default form and list 1 with false. The lists are compared
            // only by depth, so the order of records with equal depth is not checked.
            app_.Zsort(1, false);
            int[] quick = app_.gameObjects_[0].Take(60).Select(r => r[2]).ToArray();
            Assert.Equal(quick.OrderBy(d => d), quick);
            Assert.Equal(quick, app_.gameObjects_[1].Take(60).Select(r => r[2]));
        }
        
        [Fact]
        public void  DrawNumImage_DrawsSignedNumbersAndDigitStringsByAnchor()
        {
            // Animation 0 of resCom_ has 46 frames, each 8 wide, so frame f is cut at source x f ×
            // 8.
            app_.DrawNumImage(g_, 0, "1", -25, "0", 100, 0, 2, 4);
            // The frames are 1, 45, 2, 5 and 0, and frame 45 stands where the sign of -25 goes.
            // Five glyphs of 8 and four gaps of 2 make 48, so anchor 4 (right) at 100 starts at
            // 52. The sprite offset -12 gives y -12.
            Assert.Equal(new string[] {"DrawImage(com, 52, -12, 8, 0, 8, 12)", "DrawImage(com, 62, -12, 360, 0, 8, 12)", "DrawImage(com, 72, -12, 16, 0, 8, 12)", "DrawImage(com, 82, -12, 40, 0, 8, 12)", "DrawImage(com, 92, -12, 0, 0, 8, 12)"}, Drawn(""));
            g_.log_.Clear();
            app_.resCom_.seb[0] = Program.Sebs(1, 10, 8, 12)[0];
            // With only 10 frames no glyph is drawn for the minus sign, and "25" is set with no
            // gaps, at x 0 and 8.
            app_.DrawNumImage(g_, 0, -25, 0, 0);
            Assert.Equal(new string[] {"DrawImage(com, 0, -12, 16, 0, 8, 12)", "DrawImage(com, 8, -12, 40, 0, 8, 12)"}, Drawn(""));
            g_.log_.Clear();
            // Four characters of 8 return a width of 32, and the space is skipped without drawing.
            // Anchor 2 gives x 100 − 16 = 84. Anchor 32 gives y 0 − 6 − 12 = −18.
            Assert.Equal(32, app_.DrawNumImage(g_, 0, "12 3", 100, 0, 0, 2 | 32));
            Assert.Equal(new string[] {"DrawImage(com, 84, -18, 8, 0, 8, 12)", "DrawImage(com, 92, -18, 16, 0, 8, 12)", "DrawImage(com, 108, -18, 24, 0, 8, 12)"}, Drawn(""));
        }
        
        [Fact]
        public void  DrawMeter_FillsScalesFromEitherEnd()
        {
            // A black frame of 11 x 8 with two scale bars, at x 2 (height 4) and x 4 (height 2).
            app_.DrawMeter(g_, 0, 0, 15, 40, 4, false, 0);
            Assert.Equal(new string[] {"FillRect(2, 2, 1, 4)", "FillRect(4, 4, 1, 2)"}, Drawn("40ff80"));
            Assert.Equal(new string[] {"FillRect(0, 0, 11, 8)"}, Drawn("000000"));
            g_.log_.Clear();
            // Reversed, the bars move to x 8 and 6. Each pair sums to 10, so the bars mirror.
            app_.DrawMeter(g_, 11, 0, 15, 40, 4, true, 4);
            Assert.Equal(new string[] {"FillRect(8, 2, 1, 4)", "FillRect(6, 4, 1, 2)"}, Drawn("40ff80"));
        }
        
        [Fact]
        public void  RemoveHuman_DropsTheFocusAndTheResidentOfBuildingsWithFlag32768()
        {
            Human resident = (Human) app_.allHumans_.ElementAt(0);
            Building home = resident.workshop_;
            Human guest = app_.CreateHuman(2, 0);
            app_.frmGame_.focus_ = resident;
            // A null human must be ignored without throwing.
            app_.RemoveHuman(null);
            app_.RemoveHuman(resident);
            Assert.Null(app_.frmGame_.focus_);
            Assert.Null(home.human_);
            Assert.Null(resident.workshop_);
            Assert.Equal(4, resident.state_);
            Assert.Same(guest, app_.allHumans_.ElementAt(0));
            // The resident came from CreateHuman(0, 1) and the guest from CreateHuman(2, 0). After
            // the removal only the guest's list, humans_[2], still holds anyone.
            Assert.Equal(new int[] {0, 0, 1}, app_.humans_.Select(v => v.Size()));
            // Without flag 32768 on the model, RemoveAllHumans must leave the building's occupant
            // in place while emptying both lists.
            app_.chipModels_[0] = new ChipModel(0, 10);
            home.human_ = guest;
            app_.RemoveAllHumans();
            Assert.Same(guest, home.human_);
            Assert.Equal(0, app_.allHumans_.Size() + app_.humans_[2].Size());
        }
        
        [Fact]
        public void  CompositeRectAndGetContainRect()
        {
            int[] rect = {1, 2, 3, 4};
            // A null operand gives back the other array itself, not a copy.
            Assert.Same(rect, app_.CompositeRect(null, rect));
            Assert.Same(rect, app_.CompositeRect(rect, null));
            // Union of x 1..4, y 2..6 and x 0..2, y 5..8: x 0..4 and y 2..8, that is {0, 2, 4, 6}.
            Assert.Equal(new int[] {0, 2, 4, 6}, app_.CompositeRect(rect, new int[] {0, 5, 2, 3}));
            Assert.Equal(new short[] {0, 2, 4, 6}, app_.CompositeRect(new short[] {1, 2, 3, 4}, new short[] {0, 5, 2, 3}));
            // Overlap of 0..10 with 2..22 and 3..23 is x 2..10 and y 3..10, so {2, 3, 8, 7}.
            Assert.Equal(new int[] {2, 3, 8, 7}, app_.GetContainRect(0, 0, 10, 10, 2, 3, 20, 20));
            // For disjoint rectangles x starts at 20 and the width goes to 0 instead of negative;
            // y keeps its overlap of 10.
            Assert.Equal(new int[] {20, 0, 0, 10}, app_.GetContainRect(0, 0, 10, 10, 20, 0, 5, 10));
        }
        
        [Fact]
        public void  RandomChoice_PicksOnlyWeightedEntries()
        {
            // Zero weights are never picked, so the only weighted index, 1, is always chosen.
            // Null, empty and all-zero weights give -1.
            Assert.Equal(1, AppData.RandomChoice(new int[] {0, 5, 0}));
            Assert.Equal(-1, AppData.RandomChoice(null));
            Assert.Equal(-1, AppData.RandomChoice(new int[0]));
            Assert.Equal(-1, AppData.RandomChoice(new int[] {0, 0}));
        }
        
        [Fact]
        public void  RotaryMotionAndRoundFloat_RoundHalfAwayFromZero()
        {
            // The sign of the result follows the first argument, and 0 gives 0.
            Assert.Equal(5, app_.RotaryMotion(30, 10));
            Assert.Equal(-5, app_.RotaryMotion(-30, 10));
            Assert.Equal(0, app_.RotaryMotion(0, 10));
            // Halves round away from zero: 2.5 gives 3 and −2.5 gives −3. System.Math.Round by
            // default would give 2 for 2.5.
            Assert.Equal(3, AppData.RoundFloat(2.5f));
            Assert.Equal(-3, AppData.RoundFloat(-2.5f));
            Assert.Equal(-2, AppData.RoundFloat(-2.4f));
        }
        
        [Fact]
        public void  CirclesOfATriangle()
        {
            // The triangle (0,0), (4,0), (0,3) has sides 3, 4 and 5, area 6 and semiperimeter 6.
            // The inradius is 6 / 6 = 1 and the centre is (1, 1). The circumcentre is the midpoint
            // of the hypotenuse, with radius 2.5.
            Assert.Equal(new float[] {1, 1, 1}, AppData.GetInscribedCircle(0, 0, 4, 0, 0, 3), new Close());
            Assert.Equal(new float[] {2, 1.5f, 2.5f}, AppData.GetCircumscribedCircle(0, 0, 4, 0, 0, 3), new Close());
            // Side 0 is the hypotenuse BC, so the radius is 6 / (6 − 5) = 6.
            Assert.Equal(new float[] {6, 6, 6}, AppData.GetEscribedCircle(0, 0, 4, 0, 0, 3, 0), new Close());
            // Side 2 is AB, of length 4, so the radius is 6 / (6 − 4) = 3. The centre (3, −3) lies
            // below AB.
            Assert.Equal(new float[] {3, -3, 3}, AppData.GetEscribedCircle(0, 0, 4, 0, 0, 3, 2), new Close());
        }
        
        /// <summary>
        /// Floats count as equal within 0.001.
        /// </summary>
        private class Close : System.Collections.Generic.IEqualityComparer<float>
        {
            public bool Equals(float a, float b)
            {
                return System.Math.Abs(a - b) < 0.001f;
            }
            
            public int GetHashCode(float a)
            {
                // A constant hash keeps values that are equal within the tolerance in the same
                // bucket.
                return 0;
            }
        }
        
        [Fact]
        public void  Text_ReplacesArgsAndNamesAndFormats()
        {
            // <0> and <1> take the comma-separated arguments. <name> takes save_.strs[0] and
            // <fname> takes save_.strs[1].
            Assert.Equal("A meets B, Taro Yamada", app_.Replace("<0> meets <1>, <name> <fname>", "A,B"));
            // A null value yields "" without the prefix.
            Assert.Equal("", AppData.MakeQuery("q=", null));
            Assert.Equal("q=x", AppData.MakeQuery("q=", "x"));
            Assert.Equal("007", AppData.Format(7, 3, '0'));
        }
        
        [Fact]
        public void  GetBodyFrame_LoopsOrStopsByMotion()
        {
            Assert.Equal(0, app_.GetBodyFrame(0, 17));
            Assert.Equal(0, app_.GetBodyFrame(0, -5));
            // Motion 1 at count 100 stays on frame 3, the last of the 4 frames in each body
            // animation.
            Assert.Equal(3, app_.GetBodyFrame(1, 100));
            MotionData mot = new MotionData();
            mot.motionSpeed_ = new int[] {2, 1};
            mot.motionMaxFrame_ = new int[] {3, 0};
            mot.motionFrames_ = new int[][] {new int[] {7, 8, 9}, new int[0]};
            MotionData drow = new MotionData();
            MotionSetData loop = new MotionSetData();
            // Set loop has flag 1 and set once has none; both share one pair of motions, mot and
            // drow.
            loop.flags_ = 1;
            loop.motions_ = new MotionData[][] {new MotionData[] {mot, drow}};
            MotionSetData once = new MotionSetData();
            once.motions_ = loop.motions_;
            app_.motionSetData_ = new MotionSetData[] {loop, once};
            Character chara = new Character(0);
            // At the same count the looping set gives mot's first frame, 7, and the set without
            // the flag gives 0.
            Assert.Equal(7, app_.GetBodyFrame(chara, 0, 7, false, 0));
            Assert.Equal(9, app_.GetBodyFrame(chara, 1, 7, false, 0, 0));
            Assert.Equal(0, app_.GetBodyFrame(chara, 0, 7, false, 1));
            // With true, the second motion of the pair, drow, is expected.
            Assert.Same(drow, app_.GetMotion(chara, 0, true));
        }
        
        [Fact]
        public void  GetUpkeep_CountsBuildingsOfEachModel()
        {
            app_.map_.modelTable_[0].AddElement(new Building());
            app_.chipModels_ = new ChipModel[] {app_.chipModels_[0], null};
            // Two buildings listed under model 0, each costing 10, give 20. The null model at
            // index 1 must not throw.
            Assert.Equal(20, app_.GetUpkeep());
        }
        
        [Fact]
        public void  EffectsAndPopupsAreQueued()
        {
            app_.AddEffectSteam(1, 2, 3);
            app_.AddEffectDestructRun(1, 2, 3);
            app_.AddEffectMine(1, 2, 3, 4, 5);
            app_.AddEffectWorldSmoke(1, 2, 3);
            app_.AddEffectWorldExplosion(1, 2, 3);
            app_.AddEffectTerritory(1, 2, 3);
            // The leading codes of the six effects are 0, 1, 3, 4, 5 and 6, with no 2.
            Assert.Equal(new int[] {0, 1, 3, 4, 5, 6}, app_.objects_.elementData.Take(6).Select(o => ((int[]) o)[0]));
            // The mine record puts a 0 between its third and fourth arguments.
            Assert.Equal(new int[] {3, 1, 2, 3, 0, 4, 5}, app_.objects_.ElementAt(2));
            // Null arguments are stored as an empty int array and as "", and the number as a
            // JInteger.
            app_.AddPopupScriptBuffer(null, 3, null);
            object[] popup = (object[]) app_.popupScriptBuffer_.ElementAt(0);
            Assert.Empty((int[]) popup[0]);
            Assert.Equal(3, ((java.lang.JInteger) popup[1]).IntValue());
            Assert.Equal("", popup[2]);
        }
        
        [Fact]
        public void  Settings_FollowTheQuality()
        {
            Assert.Equal(1, app_.GetQualityLevel());
            Assert.True(app_.IsTimeEffectEnable());
            app_.save_.ints[2] = 0;
            Assert.False(app_.IsTimeEffectEnable());
            // Null stays null, and this model comes back as the same instance.
            Assert.Null(app_.ConvertRotateModel(null));
            Assert.Same(app_.chipModels_[0], app_.ConvertRotateModel(app_.chipModels_[0]));
        }
    }
}
