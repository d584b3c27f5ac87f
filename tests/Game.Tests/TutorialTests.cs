/*
 * Drives the FirstMerge tutorial of the main scene from Lua and reads it back through the State
 * function. State packs into one string the playing flag, the progress to two decimals and, for
 * each open mask with an interactable area, its name, hole centre and its _Slider, _SliderX and
 * _SliderY material values. Run executes a chunk, lets 180 frames pass and then returns that
 * string, so each assertion sees the tutorial after it has settled. Scene, Lua, Events and Drag
 * come from MergeBattleTests through the static using. The asserts show that Events yields only
 * what was logged since its previous call.
 */
using Xunit;
using static Game.Tests.MergeBattleTests;

namespace Game.Tests
{
    /// <summary>
    /// The tutorial overlay of MainScene (mergeweapons/mainscene.lua): TutorialManager over Tutorial Master, with the
    /// tutorial "FirstMerge" of Assets/Modular/resdata/main/res_default/view/hall/tutorial.ab.
    /// </summary>
    public class TutorialTests
    {
        /// <summary>"stage progress": the open mask, its hole's centre and radius or half size, and whether it is playing.</summary>
        const string State = @"function state()
                local masks = s.tutorial:GetComponent(typeof(CS.MergeWeapons.TutorialMasksManager))
                local t = { tostring(s.tutorial:IsPlayering()), string.format('%.2f', s.tutorial:GetTutorialProgress()) }
                for _, m in ipairs({ masks.CircleTutorialMask, masks.RectangleTutorialMask }) do
                    if m.gameObject.activeInHierarchy and m.InteractableArea then
                        local mat = m:GetComponent(typeof(CS.UnityEngine.UI.Image)).material
                        local c = mat:GetVector('_Center')
                        t[#t + 1] = string.format('%s (%.0f,%.0f) %.1f %.1f %.1f', m.name, c.x, c.y, mat:GetFloat('_Slider'), mat:GetFloat('_SliderX'), mat:GetFloat('_SliderY'))
                    end
                end
                return table.concat(t, ' ')
            end";

        static string Run(string chunk) { TestGame.Lua(chunk); TestGame.Frames(180); return Lua("return state()"); }

        [Fact]
        public void LuaStartsStepsAndStopsTheTutorial()
        {
            Scene("{maxLevel = 5}");
            TestGame.Lua(State);
            Assert.Equal("false 0.00", Lua("return state()"));
            // Indexes past the lists are ignored.
            Assert.Equal("false 0.00", Run("s.tutorial:StartTutorial(1) s.tutorial:StartTutorial(0, 3)"));
            // Stage 0 opens the circle around (-300,-300). Its radius of 70.7 is 50 times the
            // square root of two, just enough to enclose a square reaching 50 each way from the
            // centre.
            Assert.Equal("true 0.00 CircleMask (-300,-300) 70.7 0.0 0.0", Run("s.tutorial:StartTutorial(0)"));
            // Creating equipment in area 0 completes stage 0. Progress counts finished stages out
            // of three, so one stage shows as 0.33, and the hole becomes a rectangle at
            // (-100,-300).
            Assert.Equal("true 0.33 RectangleMask (-100,-300) 0.0 50.0 50.0", Run("s.equipment:CreateNewEquipment(0, 0, '10', false, true)"));
            Assert.Equal("true 0.00 CircleMask (-300,-300) 70.7 0.0 0.0", Run("s.tutorial:PrevStage()"));
            Assert.Equal("true 0.33 RectangleMask (-100,-300) 0.0 50.0 50.0", Run("s.tutorial:NextStage()"));
            Assert.Equal("true 0.67 RectangleMask (-300,-300) 0.0 50.0 50.0", Run("s.tutorial:JumpStage(2)"));
            // Every stage change, whether backward, forward or a jump, logs a stageExit for the
            // stage being left: 0, 1, 0, 1.
            Assert.Equal("stageExit FirstMerge 0;stageExit FirstMerge 1;stageExit FirstMerge 0;stageExit FirstMerge 1", Events());
            // Stopping keeps the progress already reached rather than resetting it.
            Assert.Equal("false 0.67", Run("s.tutorial:StopTutorial()"));
            // Stopping first exits the current stage, then closes all views, then logs the
            // tutorial's exit.
            Assert.Equal("stageExit FirstMerge 2;closeAllView;tutorialExit FirstMerge", Events());
        }

        [Fact]
        public void BuyingAndMergingWeaponsLeadThroughTheTutorial()
        {
            Scene("{maxLevel = 5}");
            TestGame.Lua(State + "\n" + Drag);
            Run("s.tutorial:StartTutorial(0); s.equipment:CreateNewEquipment(0, 0, '10', false, true)");
            // The second bought weapon finishes stage 1, and the rectangle moves to (-300,-300)
            // for the final stage.
            Assert.Equal("true 0.67 RectangleMask (-300,-300) 0.0 50.0 50.0", Run("s.equipment:CreateNewEquipment(0, 1, '10', false, true)"));
            Assert.Equal("stageExit FirstMerge 0;stageExit FirstMerge 1", Events());
            // Dragging the weapon of area 0 onto area 1 merges them, which ends the last stage and
            // the tutorial at progress 1.00.
            Assert.Equal("false 1.00", Run("drag(s.areas[0]:GetComponentInChildren(typeof(CS.MergeWeapons.BaseEquipment)), s.areas[1])"));
            // The merge is logged before the tutorial reacts to it, and merged is logged only
            // after the tutorial has exited.
            Assert.Equal("dragBegin 0;dragEnd 0 MergeArea1;merge 0 0 0 1 0;stageExit FirstMerge 2;closeAllView;tutorialExit FirstMerge;merged 1 1", Events());
            Assert.Equal("false", Lua("return tostring(s.tutorial.TutorialUIContainer.activeSelf)"));
            // Once it is over, buying moves nothing.
            Assert.Equal("false 1.00", Run("s.equipment:CreateNewEquipment(0, 2, '10', false, true)"));
            Assert.Equal("", Events());
        }

        /// <summary>A mask catches clicks everywhere until its stage's trigger delay is over, then all but those inside the highlighted area.</summary>
        [Fact]
        public void MaskLetsClicksThroughOnlyInsideTheAreaOnceTheDelayIsOver()
        {
            Scene("{maxLevel = 5}");
            // caught returns the filter's verdict for a screen point: true means the mask takes
            // the click, false lets it through to what lies beneath.
            TestGame.Lua(@"s.tutorial:StartTutorial(0)
                masks = s.tutorial:GetComponent(typeof(CS.MergeWeapons.TutorialMasksManager))
                function caught(mask, x, y)
                    local filter = masks[mask]:GetComponent(typeof(CS.MergeWeapons.TutorialCanvasRaycastFilter))
                    return tostring(filter:IsRaycastLocationValid(CS.UnityEngine.Vector2(x, y), nil))
                end");
            string Caught(string mask, float x, float y) => Lua($"return caught('{mask}', {x}, {y})");
            Assert.Equal("true", Caught("CircleTutorialMask", -300, -300));
            TestGame.Frames(25);
            Assert.Equal("true", Caught("CircleTutorialMask", -300, -300));
            // The click is still caught after 25 frames but passes after 35, so the stage 0 delay
            // ends somewhere between the two.
            TestGame.Frames(10);
            Assert.Equal("false", Caught("CircleTutorialMask", -300, -300));
            Assert.Equal("false", Caught("CircleTutorialMask", -251, -349));
            // (-251,-349) is 49 off on each axis and passes, but (-249,-300) is 51 off on x and is
            // caught, even though it lies inside the drawn radius of 70.7. The points fit an area
            // reaching 50 either side of the centre.
            Assert.Equal("true", Caught("CircleTutorialMask", -249, -300));
            // The next stage has no delay: the rectangle lets clicks through over MergeArea1 at once.
            TestGame.Lua("s.tutorial:NextStage()");
            // NextStage hides the circle mask, so from here only the rectangle's filter decides.
            Assert.Equal("false", Lua("return tostring(masks.CircleTutorialMask.gameObject.activeSelf)"));
            Assert.Equal("false", Caught("RectangleTutorialMask", -100, -300));
            Assert.Equal("true", Caught("RectangleTutorialMask", -300, -300));
        }
    }
}
