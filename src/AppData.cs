/*
 * Draws depth-sorted draw lists and provides helpers used around that drawing. Each list in
 * gameObjects_ is an array of int records, and its live count is kept in gameObjectSize_. Zsort
 * orders a list by element 2 of each record. DrawZSortObjects then walks the list in array order:
 * it filters records by a type bit mask, sets a blend mode from element 9 and dispatches on
 * element 0 to a sprite, line, number, gauge or shape drawer. The other members register and
 * remove humans, draw numbers from sprite frames, merge or clip rectangles into reused arrays,
 * pick weighted random indices, resolve body motion frames and append effect records to objects_.
 */
namespace main
{
    
    using battle;
    
    using data;
    
    using form;
    
    using game;
    
    using java.lang;
    
    using bririlin.common.cfg;
    
    using bririlin.unity.graphics;
    
    using bririlin.unity.m3d4.util3d;
    
    using bririlin.unity.math;
    
    using bririlin.unity.ui;
    
    using bririlin.unity.util;
    
    public partial class AppData
    {
        
        /// <summary>
        /// Draws one list in stored order, so calling Zsort first makes records draw in ascending
        /// element-2 order. Each record uses these slots as read below: [0] type, [1] an owner
        /// index or packed position, [2] depth, [3] sprite or resource id, [4] frame or value, [5]
        /// x, [6] y, [7] colour, [8] packed layers or extra argument, and [9] a blend value where
        /// 255 means no mode change.
        /// </summary>
        public void  DrawZSortObjects(Graphics g, int zlist, int typeBits)
        {
            Human human = null;
            // paddingRender is true whenever the current mode is anything other than operator 0
            // with source ratio 255. In that state, every record whose element 9 is not 255 is
            // skipped instead of being blended on top of the existing mode.
            bool paddingRender = !(g.GetRenderModeOperator() == 0 && g.GetRenderModeSrcRatio() == 255);
            // highQuality is true when there is no save or when save_.ints[2] equals 1. Only the
            // positioned map chip case reads it.
            bool highQuality = (save_ == null || save_.ints[2] == 1);
            int size = gameObjectSize_[zlist];
            int[][] vec = gameObjects_[zlist];
            MeshManager meshManager = g.GetMeshManager();
            for (int i = 0; i < size; i++)
            {
                int[] data = vec[i];
                int type = data[0];
                // Each type corresponds to bit 1 << type. Records whose bit fails the check
                // against typeBits are skipped, which lets callers draw a subset of types in each
                // pass.
                if (!BitUtil.Check(typeBits, 1 << type))
                    continue;
                if (data[9] != 255 && paddingRender)
                {
                    continue;
                }
                if (data[9] != 255)
                {
                    // Values of 1000 or more carry a ratio offset by 1000 and clamped to 0..255.
                    // For example, 1128 gives SetRenderMode(1, 128, 127). Values below 1000 use
                    // mode 1 with a complementary ratio for types 14, 23 and 15, and mode 0 with
                    // the raw value for every other type.
                    if (data[9] >= 1000)
                    {
                        int ratio = Clamp(data[9] - 1000, 0, 255);
                        g.SetRenderMode(1, ratio, 255 - ratio);
                    }
                    else
                    {
                        switch (type)
                        {
                        
                            case 14:
                            case 23:
                            case 15:
                                g.SetRenderMode(1, data[9], 255 - data[9]);
                                break;
                            
                            default:
                                g.SetRenderMode(0, data[9], 0);
                                break;
                            
                        }
                    }
                }
                // The record depth goes to the mesh manager before each draw, so mesh-backed
                // drawing follows element 2. The depth is reset to the front once the loop ends.
                meshManager.SetDepth(data[2], false);
                switch (type)
                {
                
                    case 0:
                        DrawFukidashi(g, data[5], data[6], data[4], data[8]);
                        break;
                    
                    case 1:
                        // Element 1 indexes the raw backing array of allHumans_. A human whose
                        // hideCount_ is above zero is not drawn.
                        human = (Human) allHumans_.elementData[data[1]];
                        if (human.hideCount_ > 0)
                        {
                            continue;
                        }
                        game.MapChip mapchip = human.GetMapChip();
                        // With save_.ints[2] at 1 and chip model type 4, the human fades by
                        // distance from the chip draw point shifted by (30, 15), with the x gap
                        // halved. For example, dx 3 and dy 4 give dis 5, then (int)(5*255) = 1275,
                        // and 1275/12 = 106, so the push is mode (1, 106, 149). At a distance of
                        // 12 or more the rate reaches 255 and the human draws normally.
                        if (save_.ints[2] == 1 && mapchip.GetModelType() == 4)
                        {
                            float dx = (mapchip.drawX_ + 30 - human.x_) / 2f;
                            float dy = mapchip.drawY_ + 15 - human.y_;
                            float dis = bririlin.unity.m3d4.util3d.FastMath.Sqrt(dx * dx + dy * dy);
                            int disRate = (int) (dis * 255) / 12;
                            if (disRate < 255)
                            {
                                g.PushRenderMode(1, disRate, 255 - disRate);
                                DrawHuman(g, data[5], data[6], data[3], data[4], human);
                                g.PopRenderMode();
                            }
                            else
                            {
                                DrawHuman(g, data[5], data[6], data[3], data[4], human);
                            }
                        }
                        else
                        {
                            DrawHuman(g, data[5], data[6], data[3], data[4], human);
                        }
                        break;
                    
                    case 2:
                        // Element 3 packs two values: dividing by 1000 selects the resChip_ entry
                        // and the remainder selects its sprite. For example, 2015 means
                        // resChip_[2].seb[15].
                        ResourceManager res = resChip_[data[3] / 1000];
                        if (data[1] == -1)
                        {
                            Seb chipSeb = res.seb[data[3] % 1000];
                            // An element 8 of -1 draws the whole frame. Any other value packs the
                            // first layer in the high 16 bits and an exclusive end layer in the
                            // low 16 bits. For example, (2 << 16) | 5 draws layers 2, 3 and 4.
                            if (data[8] == -1)
                            {
                                chipSeb.DrawFrame(g, data[5], data[6], res.img, data[4]);
                            }
                            else
                            {
                                int layerLower = data[8] >> 16;
                                int layerUpper = data[8] & 65535;
                                for (int l = layerLower; l < layerUpper; l++)
                                {
                                    chipSeb.DrawFrame(g, data[5], data[6], res.img, data[4], l);
                                }
                            }
                        }
                        else
                        {
                            // A positioned chip packs element 1 as rotate * 10000 + row * 100 +
                            // column. For example, 20512 gives rotate 2, row 5 and column 12.
                            int rotate = data[1] / 10000;
                            int column = data[1] % 10000 % 100;
                            int row = data[1] % 10000 / 100;
                            bool clip = false;
                            if (clip)
                            {
                                g.SetImageClip(0f, 0f, 240f, data[6] + 15);
                            }
                            game.MapChip mc = map_.mapchips_[row][column];
                            ChipModel model = chipModels_[rotate];
                            Seb chipSeb = res.seb[data[3] % 1000];
                            if (data[8] == -1)
                            {
                                if (zlist == 1 || zlist == 2 || highQuality)
                                {
                                    chipSeb.DrawFrame(g, data[5], data[6], res.img, data[4]);
                                }
                                else
                                {
                                    chipSeb.DrawFrame(g, data[5], data[6], res.img, data[4]);
                                }
                            }
                            else
                            {
                                int layerLower = data[8] >> 16;
                                int layerUpper = data[8] & 65535;
                                for (int l = layerLower; l < layerUpper; l++)
                                {
                                    chipSeb.DrawFrame(g, data[5], data[6], res.img, data[4], l);
                                }
                            }
                            // The image clip is cleared after every positioned chip, so a clip set
                            // for one chip cannot carry over to the next record.
                            g.ClearImageClip();
                        }
                        break;
                    
                    case 4:
                        // Element 8 is passed directly to DrawFrame as its final argument.
                        resCom_.seb[data[3]].DrawFrame(g, data[5], data[6], resCom_.img, data[4], data[8]);
                        break;
                    
                    case 3:
                        resGame_.seb[data[3]].DrawFrame(g, data[5], data[6], resGame_.img, data[4], data[8]);
                        break;
                    
                    case 5:
                        // This case pushes a mode-0 blend on top of the mode already set from
                        // element 9, then pops it once the chip frame is drawn.
                        if (data[9] != 255)
                        {
                            g.PushRenderMode(0, data[9], 255 - data[9]);
                        }
                        resChip_[data[3] / 1000].seb[data[3] % 1000].DrawFrame(g, data[5], data[6], resChip_[data[3] / 1000].img, data[4], data[8]);
                        if (data[9] != 255)
                        {
                            g.PopRenderMode();
                        }
                        break;
                    
                    case 6:
                        resGame_.DrawSeb(g, data[5], data[6], 32, 0);
                        // The same sprite 32 is drawn a second time through DrawSeb, with element
                        // 4 multiplied by ten as one of its arguments.
                        DrawSeb(g, data[5], data[6], resGame_.seb[32], resGame_.img, 1, data[4] * 10, 1000);
                        break;
                    
                    case 7:
                        // Sprites whose image index is negative are skipped. The image index
                        // alternates between sp[1] and sp[1] + 1 as save_.ints[23] / 12 changes
                        // parity. For example, 25 gives 2, so sp[1] is used, and 36 gives 3, so
                        // sp[1] + 1 is used. sp[6] and sp[7] offset the position, and sp[2] to
                        // sp[5] pass straight to DrawImage.
                        int[][] cures = resGame_.seb[31].GetSprites(data[4]);
                        foreach (int[] sp in cures)
                        {
                            if (sp[1] < 0)
                            {
                                continue;
                            }
                            int no = sp[1] + save_.ints[23] / 12 % 2;
                            g.DrawImage(resGame_.img[no], data[5]+sp[6], data[6]+sp[7], sp[2], sp[3], sp[4], sp[5]);
                        }
                        break;
                    
                    case 8:
                        int first = 0;
                        // By default every layer is drawn. Element 8 here uses the opposite
                        // packing to the chip case: the low 16 bits hold the first layer and the
                        // high 16 bits hold the last layer, inclusive. For example, (4 << 16) | 1
                        // draws layers 1 through 4.
                        int last = resGadget_.seb[data[3]].GetLayersNum() - 1;
                        if (data[8] != -1)
                        {
                            first = data[8] & 65535;
                            last = data[8] >> 16 & 65535;
                        }
                        for (int l = first; l <= last; l++)
                        {
                            resGadget_.DrawSeb(g, data[5], data[6], data[3], data[4], l);
                        }
                        break;
                    
                    case 9:
                        // This case outlines a diamond whose corners sit at top (x+30, y), right
                        // (x+60, y+15), bottom (x+30, y+30) and left (x, y+15). Corner k is raised
                        // by slope[k] * 15. A slopeIndex of -1 reads slope row 0 but sets the
                        // offset to 0, which leaves the outline flat.
                        int slopeIndex = data[3];
                        int slopeOffset = 15;
                        if (slopeIndex == -1)
                        {
                            slopeOffset = 0;
                        }
                        int[] slope = Map.SLOPE_ALTITUDE[ClampMin(slopeIndex, 0)];
                        int x = data[5];
                        int y = data[6];
                        int w = 30;
                        int h = 15;
                        int edges = data[4];
                        g.SetColor(data[7]);
                        if (data[9] != 255)
                        {
                            g.PushRenderMode(1, data[9], 255 - data[9]);
                        }
                        // Edge bits choose which sides to draw: 1 is top to right, 2 is right to
                        // bottom, 4 is bottom to left and 8 is left to top. A value of 15 draws
                        // the full outline.
                        if ((edges & 1) != 0)
                        {
                            g.DrawLine(x + w, y - slope[0] * slopeOffset, x + w * 2, y + h - slope[1] * slopeOffset, 1);
                        }
                        if ((edges & 2) != 0)
                        {
                            g.DrawLine(x + w * 2, y + h - slope[1] * slopeOffset, x + w, y + h * 2 - slope[2] * slopeOffset, 1);
                        }
                        if ((edges & 4) != 0)
                        {
                            g.DrawLine(x + w, y + h * 2 - slope[2] * slopeOffset, x, y + h - slope[3] * slopeOffset, 1);
                        }
                        if ((edges & 8) != 0)
                        {
                            g.DrawLine(x, y + h - slope[3] * slopeOffset, x + w, y - slope[0] * slopeOffset, 1);
                        }
                        if (data[9] != 255)
                        {
                            g.PopRenderMode();
                        }
                        break;
                    
                    case 10:
                        resEquipAction_[0].seb[data[3]].DrawFrame(g, data[5], data[6], resEquipAction_[0].img, data[4], data[8]);
                        break;
                    
                    case 11:
                        battle.Fighter fighter = null;
                        // The range of element 1 selects the source list. Below 1000 it indexes
                        // allFighters_. From 1000 to 1999 it indexes pop_ at % 1000. At 3000 and
                        // above it indexes viewFighters2_. From 2000 to 2999 it indexes
                        // viewFighters_, but only when that list is non-null. For example, 1003
                        // means pop_[3].
                        if (data[1] < 1000)
                        {
                            fighter = (battle.Fighter) frmAction_.allFighters_.elementData[data[1]];
                        }
                        else if (data[1] < 2000)
                        {
                            fighter = (battle.Fighter) frmAction_.pop_.elementData[data[1] % 1000];
                        }
                        else if (data[1] >= 3000)
                        {
                            fighter = (battle.Fighter) viewFighters2_.elementData[data[1] % 1000];
                        }
                        else if (viewFighters_ != null)
                        {
                            fighter = (battle.Fighter) viewFighters_.elementData[data[1] % 1000];
                        }
                        DrawHuman(g, data[5], data[6], data[3], data[4], fighter);
                        break;
                    
                    case 12:
                        // Any exception thrown while drawing this body sprite is discarded, and
                        // the loop moves on to the next record.
                        try
                        {
                            resBody_.DrawSeb(g, data[5], data[6], data[3], data[4]);
                        }
                        catch (System.Exception)
                        {
                        }
                        break;
                    
                    case 13:
                        resBattle_.seb[data[3]].DrawFrame(g, data[5], data[6], resBattle_.img, data[4], data[8]);
                        break;
                    
                    case 14:
                        // Element 3 is the number sprite and element 4 is the value. Padding is 0
                        // and anchor 2, which centres the text horizontally on x in DrawNumImage.
                        DrawNumImage(g, data[3], data[4], data[5], data[6], 0, 2);
                        break;
                    
                    case 15:
                        // Every sprite of frame element 4 is drawn through DrawSebImage, so the
                        // per-sprite flip flags apply. Element 8 chooses the image from
                        // resFlight_.
                        int[][] sebDatas = resFlight_.seb[data[3]].GetSprites(data[4]);
                        for (int l = 0; l < sebDatas.Length; l++)
                        {
                            DrawSebImage(g, data[5], data[6], sebDatas[l], resFlight_.img[data[8]]);
                        }
                        break;
                    
                    case 16:
                        // Element 8 packs a horizontal range. The high half becomes the first
                        // ClipRect argument and the low half the third, with 0 and 1024 for the
                        // other two. The clip is popped right after the frame is drawn.
                        g.ClipRect((data[8] >> 16) & 65535, 0, data[8] & 65535, 1024, true);
                        resGame_.seb[data[3]].DrawFrame(g, data[5], data[6], resGame_.img, data[4], -1);
                        g.PopClip();
                        break;
                    
                    case 17:
                        resStgObj_.DrawSeb(g, data[5], data[6], data[3], data[4]);
                        break;
                    
                    case 18:
                        // Elements 5 and 6 each pack two values that BitUtil.Split separates: x
                        // with width, and y with height.
                        int[] rect = BitUtil.Split(data[5]);
                        int x1 = rect[0];
                        int w1 = rect[1];
                        rect = BitUtil.Split(data[6]);
                        int y1 = rect[0];
                        int h1 = rect[1];
                        g.SetColor(data[3]);
                        // The sign of element 4 picks the shape. Zero fills a rectangle. A
                        // positive value fills a right triangle with its right angle at the bottom
                        // right. A negative value puts the right angle at the bottom left.
                        if (data[4] == 0)
                        {
                            g.FillRect(x1, y1, w1, h1);
                        }
                        else if (data[4] > 0)
                        {
                            g.FillTriangle(x1, y1 + h1, x1 + w1, y1, x1 + w1, y1 + h1);
                        }
                        else if (data[4] < 0)
                        {
                            g.FillTriangle(x1, y1, x1 + w1, y1 + h1, x1, y1 + h1);
                        }
                        break;
                    
                    case 19:
                        DrawLight(g, data[5], data[6], data[3], data[4], data[8]);
                        break;
                    
                    case 20:
                        resWorld_.DrawSeb(g, data[5], data[6], data[3], data[4]);
                        break;
                    
                    case 21:
                        DrawResident(g, data[5], data[6], data[3], data[4], data[8]);
                        break;
                    
                    case 22:
                        DrawHuman(g, data[5], data[6], data[3], data[4], data[8]);
                        break;
                    
                    case 23:
                        DrawNumImage(g, data[3], data[4], data[5], data[6], 0, 2);
                        break;
                    
                    case 24:
                        // The low four digits of element 1 locate the map chip, with column at %
                        // 100 and row at / 100. Power is compared in hundredths. For example,
                        // power_ 3 with powerDecimal_ 50 and a maximum of 5 draws 350 out of 500.
                        int chipI = data[1] % 10000 % 100;
                        int chipJ = data[1] % 10000 / 100;
                        Building building = map_.mapchips_[chipJ][chipI].GetBuilding();
                        Human builderHuman = building.human_;
                        // 人入居状態
                        DrawGauge(g, data[5] - 10, data[6], 20, builderHuman.power_ * 100 + builderHuman.powerDecimal_, builderHuman.GetPowerMax() * 100, resCom_.seb[RESCOM_SEB_LIFE_GAUGE]);
                        // A second sprite is drawn two pixels lower once power reaches its
                        // maximum.
                        if (builderHuman.power_ >= builderHuman.GetPowerMax())
                        {
                            resCom_.DrawSebAnchor(g, data[5], data[6] + 2, 25, RESCOM_SEB_EXP_GAUGE);
                        }
                        break;
                    
                    case 25:
                        float bgX = data[5];
                        float bgY = data[6];
                        float bgW = 20;
                        float bgH = 10;
                        // The padding is divided by the game scale, so it shrinks as the scale
                        // grows. For example, GetScale 200 gives scale 2, and the rectangle
                        // becomes (x-1, y-3.5, 22, 14.5).
                        float scale = frmGame_.GetScale() / 100.0f;
                        bgY -= 5f / scale;
                        bgH += 5f / scale;
                        float margin = 2 / scale;
                        bgX -= margin;
                        bgW += margin * 2;
                        bgY -= margin;
                        bgH += margin * 2;
                        // This case sets its own fixed blend and then resets the mode, whatever
                        // element 9 held.
                        g.SetRenderMode(1, 220, 35);
                        g.SetColor(COLOR_SELECT_BG);
                        g.FillRoundRect(bgX, bgY, bgW, bgH, 2);
                        g.SetRenderMode();
                        break;
                    }
                // After any record with a blend value, the default mode is restored so the blend
                // does not reach the next record.
                if (data[9] != 255)
                {
                    g.SetRenderMode(0, 255, 0);
                }
            }
            meshManager.SetDepthFront();
        }
        
        /// <summary>
        /// ライトの描画
        /// </summary>
        public void  DrawLight(Graphics g, int x, int y, int seb, int frame, int lightType)
        {
            // Only light type 0 in high quality draws anything. It draws three filled circles
            // centred on (x, y) with radii 8, 14 and 50, each darker than the last, under render
            // mode 1, and then restores the default mode. Each later circle covers the area of the
            // earlier ones.
            bool highQuality = save_.ints[2] == 1;
            if (lightType == 0)
            {
                if (highQuality)
                {
                    int alpha = 255;
                    alpha = Clamp(alpha, 0, 255);
                    g.SetRenderMode(1, alpha, 255);
                    g.SetColor(Graphics.GetColorOfRGB(64, 48, 32));
                    g.FillArc(x - 8, y - 8, 16, 16, 0, 360);
                    g.SetColor(Graphics.GetColorOfRGB(40, 32, 24));
                    g.FillArc(x - 14, y - 14, 28, 28, 0, 360);
                    g.SetColor(Graphics.GetColorOfRGB(20, 12, 8));
                    g.FillArc(x - 50, y - 50, 100, 100, 0, 360);
                    g.SetRenderMode(0, 255, 0);
                }
            }
        }
        
        /// <summary>
        /// Sprite flags sp[8] and sp[9] combine into a flip mode of 1, 2 or 3. The mode is set only
        /// when it is nonzero and is reset to 0 after drawing, so the flip never reaches later
        /// draws. sp[6] and sp[7] offset the position.
        /// </summary>
        public void  DrawSebImage(Graphics g, int x, int y, int[] sp, Image img)
        {
            int trans = sp[8] * 1 + sp[9] * 2;
            if (trans != 0)
            {
                g.SetFlipMode(trans);
            }
            g.DrawImage(img, x + sp[6], y + sp[7], sp[2], sp[3], sp[4], sp[5]);
            if (trans != 0)
            {
                g.SetFlipMode(0);
            }
        }
        
        /// <summary>
        /// Sorts with the quick path by default.
        /// </summary>
        public void  Zsort(int zlist)
        {
            Zsort(zlist, true);
        }
        
        /// <summary>
        /// An empty list returns at once. The bubble path swaps only when a depth is strictly
        /// smaller, so records of equal depth keep their insertion order. The quick path may
        /// reorder them.
        /// </summary>
        public void  Zsort(int zlist, bool quick)
        {
            if (gameObjectSize_[zlist] <= 0)
                return ;
            if (quick)
            {
                QuickSort(gameObjects_[zlist], 0, gameObjectSize_[zlist] - 1);
                return ;
            }
            int[][] array = gameObjects_[zlist];
            int size = gameObjectSize_[zlist];
            for (int i = 0; i < size - 1; i++)
            {
                for (int j = size - 1; j > i; j--)
                {
                    if (array[j][2] < array[j - 1][2])
                    {
                        int[] tmp = array[j];
                        array[j] = array[j - 1];
                        array[j - 1] = tmp;
                    }
                }
            }
        }
        
        /// <summary>
        /// Pivot returns -1 when every element in the range has the same depth, which ends the
        /// recursion. Otherwise the pivot value is the larger of the first two distinct depths.
        /// That leaves at least one element below it and one at or above it, so both halves are
        /// non-empty and each call shrinks. For example, depths [5,5,3,7] partition to [3,5,5,7]
        /// with split index 1.
        /// </summary>
        private void  QuickSort(int[][] a, int i, int j)
        {
            if (i == j)
                return ;
            int p = Pivot(a, i, j);
            if (p != - 1)
            {
                int k = Partition(a, i, j, a[p][2]);
                QuickSort(a, i, k - 1);
                QuickSort(a, k, j);
            }
        }
        
        /// <summary>
        /// Skips the run of depths equal to a[i][2] and returns the index of whichever of a[i] or
        /// the first different element is larger. It returns -1 if the run reaches j.
        /// </summary>
        private int Pivot(int[][] a, int i, int j)
        {
            int k = i + 1;
            while (k <= j && a[i][2] == a[k][2])
            {
                k++;
            }
            if (k > j)
                return - 1;
            if (a[i][2] >= a[k][2])
                return i;
            return k;
        }
        
        /// <summary>
        /// Moves depths below x to the left and depths at or above x to the right, swapping from
        /// both ends. The return value is the first index of the right part. The l &lt;= j and r
        /// &gt;= i bounds keep both scans inside the range.
        /// </summary>
        private int Partition(int[][] a, int i, int j, int x)
        {
            int l = i, r = j;
            while (l <= r)
            {
                while (l <= j && a[l][2] < x)
                {
                    l++;
                }
                while (r >= i && a[r][2] >= x)
                {
                    r--;
                }
                if (l > r)
                    break;
                int[] swap = a[l];
                a[l] = a[r];
                a[r] = swap;
                l++;
                r--;
            }
            return l;
        }
        
        /// <summary>
        /// ポップアップに表示するスクリプトをバッファに格納する
        /// </summary>
        public void  AddPopupScriptBuffer(int[] script, int popId, System.String popMsg)
        {
            // Null inputs are replaced with an empty array and an empty string, so every buffered
            // entry holds a non-null script, a boxed popId and a non-null message, in that order.
            if (script == null)
                script = new int[0];
            if (popMsg == null)
                popMsg = "";
            popupScriptBuffer_.AddElement(new object[] {script, new java.lang.JInteger(popId), popMsg});
        }
        
        /// <summary>
        /// 回転の向きに応じてマップチップモデルを変換
        /// </summary>
        /// <param name="model"></param>
        public ChipModel ConvertRotateModel(ChipModel model)
        {
            // Returns the model it is given, and passes null through as null.
            if (model == null)
            {
                return null;
            }
            return model;
        }
        
        /// <summary>
        /// 対象の範囲に含まれるか調べ、含まれる場合はその値を返す
        /// </summary>
        public int[] GetContainRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
        {
            // Clips the second rectangle to the bounds of the first. For example, (80,40,50,30)
            // inside (0,0,100,50) gives (80,40,20,10). A rectangle with no overlap, such as
            // (150,0,10,10), keeps its position but gets width 0. The result is written into the
            // shared getContainRect_tmp array, so the next call overwrites it; callers that keep
            // it must copy it.
            int x2r = x2 + w2;
            if (x2r > x1 + w1)
            {
                x2r = x1 + w1;
            }
            int y2b = y2 + h2;
            if (y2b > y1 + h1)
            {
                y2b = y1 + h1;
            }
            if (x2 < x1)
            {
                x2 = x1;
            }
            if (y2 < y1)
            {
                y2 = y1;
            }
            w2 = x2r - x2;
            h2 = y2b - y2;
            if (w2 < 0)
            {
                w2 = 0;
            }
            if (h2 < 0)
            {
                h2 = 0;
            }
            getContainRect_tmp[0] = x2;
            getContainRect_tmp[1] = y2;
            getContainRect_tmp[2] = w2;
            getContainRect_tmp[3] = h2;
            return getContainRect_tmp;
        }
        
        public int GetQualityLevel()
        {
            // Reads save_.ints[2], the same slot that the drawing code and IsTimeEffectEnable
            // compare against 1.
            return save_.ints[2];
        }
        
        public void  DrawNumImage(Graphics g, int seb, long value, int x, int y)
        {
            // The shorter overloads fill in an empty header and footer, padding 0 and anchor 1
            // before reaching the full version.
            DrawNumImage(g, seb, "", value, "", x, y);
        }
        
        public void  DrawNumImage(Graphics g, int seb, long value, int x, int y, int padding)
        {
            DrawNumImage(g, seb, "", value, "", x, y, padding);
        }
        
        public void  DrawNumImage(Graphics g, int seb, long value, int x, int y, int padding, int anchor)
        {
            DrawNumImage(g, seb, "", value, "", x, y, padding, anchor);
        }
        
        public void  DrawNumImage(Graphics g, int seb, System.String header, long value, System.String footer, int x, int y)
        {
            DrawNumImage(g, seb, header, value, footer, x, y, 0);
        }
        
        public void  DrawNumImage(Graphics g, int seb, System.String header, long value, System.String footer, int x, int y, int padding)
        {
            DrawNumImage(g, seb, header, value, footer, x, y, padding, 1);
        }
        
        public void  DrawNumImage(Graphics g, int seb, System.String header, long value, System.String footer, int x, int y, int padding, int anchor)
        {
            // The cell width and height come from sp[4] and sp[5] of the first sprite of frame 0,
            // and every character uses that same cell.
            int[] sp = resCom_.seb[seb].GetSprite(0, 0);
            int w = sp[4];
            int h = sp[5];
            // Negative values are drawn as a minus frame followed by their magnitude.
            bool minus = (value < 0);
            if (value < 0)
            {
                value *= - 1;
            }
            long digitSize = 1;
            long digit = 1;
            long tmpValue = value;
            // Counts digits while building the largest power of ten. For example, 4072 gives
            // digitSize 4 and digit 1000, and 0 gives one digit.
            while (tmpValue / 10 > 0)
            {
                tmpValue /= 10;
                digit *= 10;
                digitSize++;
            }
            long length = digitSize + header.Length + footer.Length;
            if (minus)
            {
                length++;
            }
            // Total width is characters × (w + padding) − padding. For example, -45 with w 8 and
            // padding 1 gives 3 × 9 − 1 = 26.
            length = length * (w + padding) - padding;
            // Anchor bit 2 centres horizontally and bit 4 aligns right. Bit 32 centres vertically
            // and bit 64 aligns to the bottom. With none of these bits set, (x, y) is the top
            // left.
            if ((anchor & 2) != 0)
            {
                x -= (int) (length / 2);
            }
            else if ((anchor & 4) != 0)
            {
                x -= (int) length;
            }
            if ((anchor & 32) != 0)
            {
                y -= h / 2;
            }
            else if ((anchor & 64) != 0)
            {
                y -= h;
            }
            for (int i = 0; i < header.Length; i++)
            {
                char ch = header[i];
                if (ch != ' ')
                {
                    // Characters map to frame ch − 48, so '0' to '9' become frames 0 to 9 and
                    // later characters continue past them. Spaces still advance x but draw
                    // nothing.
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, ch - 48);
                }
                x += (w + padding);
            }
            // Frame 45 is the minus sign. It is drawn only when the sprite has more than 45
            // frames.
            if (minus && 45 < resCom_.seb[seb].GetMaxFrame())
            {
                resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, 45);
                x += (w + padding);
            }
            tmpValue = value;
            for (int i = 0; i < digitSize; i++)
            {
                // Each step draws the leading digit and then keeps the remainder. For example,
                // 4072 draws 4, 0, 7 and 2 as digit falls from 1000 to 1.
                resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, (int) (tmpValue / digit));
                tmpValue %= digit;
                digit /= 10;
                x += (w + padding);
            }
            for (int i = 0; i < footer.Length; i++)
            {
                char ch = footer[i];
                if (ch != ' ')
                {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, ch - 48);
                }
                x += (w + padding);
            }
        }
        
        public int DrawNumImage(Graphics g, int seb, System.String value, int x, int y)
        {
            return DrawNumImage(g, seb, value, x, y, 0);
        }
        
        public int DrawNumImage(Graphics g, int seb, System.String value, int x, int y, int padding)
        {
            // With anchor 17, none of bits 2, 4, 32 or 64 are set, so the text starts at (x, y).
            return DrawNumImage(g, seb, value, x, y, padding, 17);
        }
        
        /// <summary>
        /// Draws a string that is already formatted, using the same cell size, anchor bits and
        /// frame mapping as the numeric version. It returns the total width before any anchor
        /// shift.
        /// </summary>
        public int DrawNumImage(Graphics g, int seb, System.String value, int x, int y, int padding, int anchor)
        {
            int[] sp = resCom_.seb[seb].GetSprite(0, 0);
            int w = sp[4];
            int h = sp[5];
            int length = value.Length * (w + padding) - padding;
            if ((anchor & 2) != 0)
            {
                x -= length / 2;
            }
            else if ((anchor & 4) != 0)
            {
                x -= length;
            }
            if ((anchor & 32) != 0)
            {
                y -= h / 2;
            }
            else if ((anchor & 64) != 0)
            {
                y -= h;
            }
            for (int i = 0; i < value.Length; i++)
            {
                char ch = value[i];
                if (ch != ' ')
                {
                    resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, ch - 48);
                }
                x += (w + padding);
            }
            return length;
        }
        
        public Human CreateHuman(int type, int charaIndex)
        {
            // Each new human is registered both in allHumans_ and in the list for its type, so
            // type must be a valid index into humans_. RemoveHuman undoes both registrations.
            Human human = new Human(type, charaIndex);
            allHumans_.AddElement(human);
            humans_[type].AddElement(human);
            return human;
        }
        
        public void  RemoveHuman(Human human)
        {
            if (human == null)
            {
                return ;
            }
            try
            {
                // Steps run in order: change state, release focus, unlink buildings, clear the
                // workshop, remove from both lists, then dispose. An exception in any step skips
                // the rest and is logged only when Config.PRINT is set.
                human.ChangeState(4);
                if (frmGame_.focus_ == human)
                {
                    frmGame_.focus_ = null;
                }
                // Only models that pass Check(32768) and have placed instances are scanned. Every
                // building pointing at this human has its human_ link cleared. The loop stops at
                // the shorter of the two tables.
                for (int i = 0; i < map_.modelTable_.Length && i < chipModels_.Length; i++)
                {
                    if (chipModels_[i] == null || map_.modelTable_[i].Size() == 0)
                    {
                        continue;
                    }
                    ChipModel model = chipModels_[i];
                    if (!(model.Check(32768)))
                    {
                        continue;
                    }
                    for (int j = 0; j < map_.modelTable_[i].Size(); j++)
                    {
                        Building building = (Building) map_.modelTable_[i].ElementAt(j);
                        if (building.human_ == human)
                        {
                            building.human_ = null;
                        }
                    }
                }
                human.workshop_ = null;
                allHumans_.RemoveElement(human);
                humans_[human.type_].RemoveElement(human);
                human.Dispose();
            }
            catch (System.Exception e)
            {
                if (Config.PRINT)
                {
                    Log.Info(e);
                }
            }
        }
        
        public void  RemoveAllHumans()
        {
            // Copies the humans into a snapshot first, because RemoveHuman removes elements from
            // allHumans_ while this loop runs.
            Human[] humans = new Human[allHumans_.elementCount];
            for (int i = 0; i < allHumans_.elementCount; i++)
            {
                humans[i] = (Human) allHumans_.elementData[i];
            }
            for (int i = 0; i < humans.Length; i++)
            {
                RemoveHuman(humans[i]);
            }
            // The lists are cleared again after the loop so they end up empty even if a removal
            // threw partway through.
            allHumans_.RemoveAllElements();
            for (int i = 0; i < humans_.Length; i++)
            {
                humans_[i].RemoveAllElements();
            }
        }
        
        public int[] CompositeRect(int[] rc1, int[] rc2)
        {
            // If one rectangle is null, the other is returned as it stands, and two nulls give
            // null.
            if (rc1 == null)
            {
                return rc2;
            }
            if (rc2 == null)
            {
                return rc1;
            }
            return CompositeRect(rc1[0], rc1[1], rc1[2], rc1[3], rc2[0], rc2[1], rc2[2], rc2[3]);
        }
        
        /// <summary>
        /// 四角を合成する
        /// </summary>
        public int[] CompositeRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
        {
            // Takes the smallest left and top and the largest right and bottom. For example,
            // (0,0,10,10) and (5,-5,10,10) give (0,-5,15,15). The result is written into the
            // shared compositeRect_. Passing a previous result back in still works, because its
            // values are copied into the parameters before any write.
            int x = x1;
            int y = y1;
            int r = x1 + w1;
            int b = y1 + h1;
            if (x2 < x)
            {
                x = x2;
            }
            if (y2 < y)
            {
                y = y2;
            }
            if (r < x2 + w2)
            {
                r = x2 + w2;
            }
            if (b < y2 + h2)
            {
                b = y2 + h2;
            }
            compositeRect_[0] = x;
            compositeRect_[1] = y;
            compositeRect_[2] = r - x;
            compositeRect_[3] = b - y;
            return compositeRect_;
        }
        
        public short[] CompositeRect(short[] rc1, short[] rc2)
        {
            if (rc1 == null)
            {
                return rc2;
            }
            if (rc2 == null)
            {
                return rc1;
            }
            return CompositeRect(rc1[0], rc1[1], rc1[2], rc1[3], rc2[0], rc2[1], rc2[2], rc2[3]);
        }
        
        /// <summary>
        /// 四角を合成する
        /// </summary>
        public short[] CompositeRect(short x1, short y1, short w1, short h1, short x2, short y2, short w2, short h2)
        {
            // Computes in int and casts back to short when storing, so results outside 16 bits are
            // truncated. The result array is shared in the same way as the int version.
            int x = x1;
            int y = y1;
            int r = x1 + w1;
            int b = y1 + h1;
            if (x2 < x)
            {
                x = x2;
            }
            if (y2 < y)
            {
                y = y2;
            }
            if (r < x2 + w2)
            {
                r = x2 + w2;
            }
            if (b < y2 + h2)
            {
                b = y2 + h2;
            }
            compositeRectShort_[0] = (short) x;
            compositeRectShort_[1] = (short) y;
            compositeRectShort_[2] = (short) (r - x);
            compositeRectShort_[3] = (short) (b - y);
            return compositeRectShort_;
        }
        
        /// <summary>
        /// 回転具合の計算
        /// </summary>
        /// <param name="angle">回転角度 1～24</param>
        /// <param name="scale">回転半径</param>
        public int RotaryMotion(int angle, int scale)
        {
            // Rounds half away from zero. For example, 2.5 gives 3 and -2.5 gives -3.
            float res = bririlin.unity.m3d4.util3d.FastMath.Sin(angle) * scale;
            if (res == 0)
            {
                return 0;
            }
            float resAbs = (float) bririlin.unity.m3d4.util3d.FastMath.Abs(res);
            int sign = res >= 0 ? 1 : - 1;
            return ((int) (resAbs + 0.5f)) * sign;
        }
        
        public static int RoundFloat(float value)
        {
            // Uses the same rounding: -1.5 gives -2 and 1.49 gives 1.
            float resAbs = value;
            int sign = 1;
            if (resAbs < 0)
            {
                resAbs = - resAbs;
                sign = - 1;
            }
            return ((int) (resAbs + 0.5f)) * sign;
        }
        
        public static int RandomChoice(int[] ratio)
        {
            // A null or empty weight array returns -1. Otherwise the weights are summed and the
            // two-argument version picks the index.
            if (ratio == null || ratio.Length == 0)
            {
                return - 1;
            }
            int ratioTotal = 0;
            for (int i = 0; i < ratio.Length; i++)
            {
                ratioTotal += ratio[i];
            }
            return RandomChoice(ratio, ratioTotal);
        }
        
        public static int RandomChoice(int[] ratio, int ratioTotal)
        {
            if (ratio == null || ratio.Length == 0 || ratioTotal == 0)
            {
                return - 1;
            }
            // Walks the running sums of the weights. For example, weights {3,1,6} give index 0 for
            // r from 0 to 2, index 1 for r 3 and index 2 for r from 4 to 9. The method returns -1
            // if r is not below the final sum.
            int r = Random(ratioTotal);
            int tmp = 0;
            for (int i = 0; i < ratio.Length; i++)
            {
                tmp += ratio[i];
                if (r < tmp)
                {
                    return i;
                }
            }
            return - 1;
        }
        
        public bool IsTimeEffectEnable()
        {
            // Uses the same quality flag as the drawing code.
            return save_.ints[2] == 1;
        }
        
        public static System.String MakeQuery(System.String query, System.String param)
        {
            // A null parameter yields an empty string, not the bare query.
            if (param == null)
                return "";
            return query + param;
        }
        
        public System.String Replace(System.String text, System.String args)
        {
            // Replacements from args are applied first, then <name> and <fname> are filled from
            // save_.strs[0] and save_.strs[1].
            text = StringUtil.Replace(text, args);
            text = StringUtil.Replace(text, "<name>", save_.strs[0]);
            text = StringUtil.Replace(text, "<fname>", save_.strs[1]);
            return text;
        }
        
        public static float[] GetInscribedCircle(float ax, float ay, float bx, float by, float cx, float cy)
        {
            // Each circle helper passes its own static result array to BririlinMath, and that
            // array is shared across calls.
            return BririlinMath.GetInscribedCircle(ax, ay, bx, by, cx, cy, getInscribedCircle_result);
        }
        
        public static float[] GetCircumscribedCircle(float ax, float ay, float bx, float by, float cx, float cy)
        {
            return BririlinMath.GetCircumscribedCircle(ax, ay, bx, by, cx, cy, getCircumscribedCircle_result);
        }
        
        public static float[] GetEscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, int side)
        {
            return BririlinMath.GetEscribedCircle(ax, ay, bx, by, cx, cy, side, getEscribedCircle_result);
        }
        
        public void  DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum, bool reverse, int anchor)
        {
            // The default height is 12.
            DrawMeter(g, x, y, value, max, scaleNum, reverse, anchor, 12);
        }
        
        public void  DrawMeter(Graphics g, int x, int y, int value, int max, int scaleNum, bool reverse, int anchor, int height)
        {
            // The frame is scaleNum × 2 + 3 pixels wide. Anchor bit 4 aligns it right and bit 2
            // centres it.
            y -= 2;
            if ((anchor & 4) != 0)
            {
                x -= scaleNum * 2 + 3;
            }
            else if ((anchor & 2) != 0)
            {
                x -= (scaleNum * 2 + 3) / 2;
            }
            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
            g.FillRect(x, y + 2, scaleNum * 2 + 3, height - 4);
            // The inner grey panel appears only when height is above 8. Shorter meters instead
            // move up one pixel and gain two pixels of bar height.
            if (height > 8)
            {
                g.SetColor(Graphics.GetColorOfRGB(64, 64, 64));
                g.FillRect(x + 1, y + 3, scaleNum * 2 + 1, height - 6);
            }
            else
            {
                y--;
                height += 2;
            }
            
            int forStart = 0;
            int forEnd = scaleNum;
            int forInc = 1;
            // With reverse set, filling starts from the last bar.
            if (reverse)
            {
                forStart = scaleNum - 1;
                forEnd = - 1;
                forInc = - 1;
            }
            // Each bar represents max / scaleNum, so max must be at least scaleNum to keep this
            // divisor nonzero. For example, max 100, scaleNum 5, value 50 and height 12 give
            // scaleValue 20 and drawHeight 4. The bars then fill 4, 4, 2, 0 and 0 pixels.
            int scaleValue = max / scaleNum;
            int restValue = value;
            for (int i = forStart; i != forEnd; )
            {
                int drawHeight = height - 4 - 4;
                g.SetColor(Graphics.GetColorOfRGB(32, 32, 32));
                g.FillRect(x + 2 + i * 2, y + 4, 1, drawHeight);
                int gaugeHeight = ClampMax(restValue * drawHeight / scaleValue, drawHeight);
                if (gaugeHeight > 0)
                {
                    g.SetColor(Graphics.GetColorOfRGB(64, 255, 128));
                    g.FillRect(x + 2 + i * 2, y + 4 + drawHeight - gaugeHeight, 1, gaugeHeight);
                }
                restValue -= scaleValue;
                i += forInc;
            }
        }
        
        public static System.String Format(int v, int len, char pad)
        {
            // Passes the decimal text of v, with len and pad, to StringUtil.FormatString.
            return bririlin.unity.util.StringUtil.FormatString(java.lang.JString.ValueOf(v), len, pad);
        }
        
        // モーションデータ
        // パラメータ
        // [0] 画像サイズ指定インデックス
        // [1] 動きの連続フレーム数（何ループ動かすか）
        // [2] フレーム最大数
        // [3] モーションタイプ
        // [4] 自動リセットフラグ
        // [5] xPaddingパタンインデックス
        /// <summary>
        /// フレーム数から体画像のフレーム取得
        /// </summary>
        public int GetBodyFrame(int seb, int frame)
        {
            // The frame is divided by p[1] and held at 0 or above. When p[4] is 1 it wraps around
            // the frame count; otherwise it is clamped to the last frame. For example, p[1] 3 with
            // 4 frames and frame 14 gives step 4, which is 0 when wrapping and 3 when clamped.
            int[] p = BODY_PARAMS[seb];
            frame = ClampMin(frame / p[1], 0);
            if (p[4] == 1)
            {
                frame = frame % resBody_.seb[seb].GetMaxFrame();
            }
            else
            {
                frame = Clamp(frame, 0, resBody_.seb[seb].GetMaxFrame() - 1);
            }
            return frame;
        }
        
        /// <summary>
        /// 体画像取得処理
        /// </summary>
        /// <param name="frame">何コマ目か, motion_フレーム</param>
        public int GetBodyFrame(data.Character chara, int motionId, int frame, bool drow, int posture)
        {
            // Uses the per-posture speed of the motion.
            data.MotionData mot = GetMotion(chara, motionId, drow);
            return GetBodyFrame(chara, motionId, frame, drow, posture, mot.motionSpeed_[posture]);
        }
        
        public int GetBodyFrame(data.Character chara, int motionId, int frame, bool drow, int posture, int speed)
        {
            data.MotionSetData tmpMotionSetData = motionSetData_[motionId];
            data.MotionData mot = GetMotion(chara, motionId, drow);
            // モーションにより体表示がない場合は処理しない
            if (mot.motionMaxFrame_[posture] <= 0)
            {
                // A posture with no frames returns frame 0.
                if (Config.PRINT)
                {
                    Log.Info("getBodyFrame:motionId=" + motionId + ",posture=" + posture + " がありません", null);
                }
                return 0;
            }
            // スピード調整
            if (speed <= 0)
            {
                // A speed of zero or less falls back to the per-posture speed of the motion.
                speed = mot.motionSpeed_[posture];
            }
            if (frame < 0)
            {
                frame = 0;
            }
            // 表示のモーションへ
            frame = frame / speed;
            // Motion sets that pass Check(1) wrap around their frame list; the rest clamp to it.
            // For example, speed 4 with three frames and frame 13 gives step 3, which is 0 when
            // wrapping and 2 when clamped.
            if (tmpMotionSetData.Check(1))
            {
                // 仮ループ処理
                frame = frame % mot.motionFrames_[posture].Length;
            }
            else
            {
                frame = Clamp(frame, 0, mot.motionFrames_[posture].Length - 1);
            }
            return mot.motionFrames_[posture][frame];
        }
        
        public data.MotionData GetMotion(data.Character chara, int motionId, bool drow)
        {
            int motionType = chara.GetMotionType();
            // Indexes by motion id, then by the character's motion type, then by drow (1 when set,
            // 0 otherwise).
            return motionSetData_[motionId].motions_[motionType][drow?1:0];
        }
        
        // 維持費を取得
        public int GetUpkeep()
        {
            int total = 0;
            for (int i = 0; i < chipModels_.Length; i++)
            {
                if (chipModels_[i] == null || chipModels_[i].upkeep_ == 0)
                {
                    continue;
                }
                // Multiplies each model's upkeep by its count in map_.modelTable_ at the same
                // index. For example, upkeep 5 with 3 placed and upkeep 2 with 4 placed gives 23.
                total += chipModels_[i].upkeep_ * map_.modelTable_[i].Size();
            }
            return total;
        }
        
        /// <summary>
        /// 拠点演出の白い煙
        /// @param x
        /// @param y
        /// @param h
        /// </summary>
        public void  AddEffectSteam(int x, int y, int h)
        {
            // Effect records start with a kind number, then x, y and h, then a zero in element 4.
            // The kind numbers used here are 0, 1, 3, 4, 5 and 6.
            objects_.AddElement(new int[] {0, x, y, h, 0});
        }
        
        public void  AddEffectDestructRun(int x, int y, int h)
        {
            // This record has three extra zero slots after element 4.
            objects_.AddElement(new int[] {1, x, y, h, 0, 0, 0, 0});
        }
        
        public void  AddEffectMine(int x, int y, int h, int seb, int speed)
        {
            // Elements 5 and 6 carry seb and speed.
            objects_.AddElement(new int[] {3, x, y, h, 0, seb, speed});
        }
        
        /// <summary>
        /// ワールドマップの白い煙
        /// @param x
        /// @param y
        /// @param h
        /// </summary>
        public void  AddEffectWorldSmoke(int x, int y, int h)
        {
            objects_.AddElement(new int[] {4, x, y, h, 0});
        }
        
        /// <summary>
        /// ワールドマップの爆発
        /// @param x
        /// @param y
        /// @param h
        /// </summary>
        public void  AddEffectWorldExplosion(int x, int y, int h)
        {
            objects_.AddElement(new int[] {5, x, y, h, 0});
        }
        
        /// <summary>
        /// エリアマップの領域
        /// @param x
        /// @param y
        /// @param h
        /// </summary>
        public void  AddEffectTerritory(int x, int y, int h)
        {
            objects_.AddElement(new int[] {6, x, y, h, 0});
        }
    }
}
