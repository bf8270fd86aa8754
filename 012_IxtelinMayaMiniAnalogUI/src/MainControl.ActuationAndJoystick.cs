/*
 * Translates per-level button settings into a device Mapping and back again. CalculateActuation
 * writes the analog press and release points for one level into mapping.KeyInputAnalog. It reads
 * the values from the macro button model when _isMacro is set, and otherwise from the level's view
 * model. SetJoyStickModeDirection turns the selected joystick direction label into axis and
 * movement slots on JoystickAxisAssignment. SetAssignmentBasedOnJoyStickAxis does the reverse,
 * rebuilding that label from the slots into the first button's AssignmentList. Both joystick
 * methods build labels from the same resource keys and suffixes, so changing one format without
 * the other breaks the round trip; mappingIndex indexes every per-level list in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xaml;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonModels;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ModelsAndVMs;
using System.Windows;
using System.Windows.Controls;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Logging;
using static Ixtelin.Synapse3.Logging.Logger;
using Ixtelin.Synapse3.ButtonAssignment.Models;
using Ixtelin.Synapse3.SaveRemappedButton;
using System.Windows.Media.Effects;
using Ixtelin.Synapse3.CommonModels.HypershiftModel;
using Ixtelin.Synapse3.CommonModels.WindowsShortcutsModel;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Local Functions

        #region Actuation

        /// <summary>
        /// Finds or creates the press and release points for the level of mappingIndex and fills in
        /// their State and Value. The level number is mappingIndex + 1, so index 0 writes Level 1
        /// and index 2 writes Level 3. ButtonAssignmentsVMList must have an entry at mappingIndex.
        /// In macro mode, buttonModel.ActuationPointList must have one as well.
        /// </summary>
        private void CalculateActuation(Mapping mapping, ButtonModel buttonModel, int mappingIndex)
        {
            // When the level's actuation UI is not visible, nothing is written, and any points
            // already stored for that level stay as they were.
            if (ButtonAssignmentsVMList[mappingIndex].ActuationVisibilty == Visibility.Visible)
            {
                // Levels are stored 1-based while mappingIndex is 0-based, hence the + 1 in the
                // lookup and in the Level assigned below.
                AnalogActuationPoint analogActuationPoint = mapping.KeyInputAnalog.Actuations.FirstOrDefault(a => a.Level == mappingIndex + 1);

                // Adding the new point to the list means the next call for the same level finds it
                // and updates it in place instead of appending another entry.
                if (analogActuationPoint == null)
                {
                    analogActuationPoint = new AnalogActuationPoint();
                    analogActuationPoint.Level = (uint)(mappingIndex + 1);
                    mapping.KeyInputAnalog.Actuations.Add(analogActuationPoint);
                }
                // The press point's State is always set to 1 here. The release point's State below
                // is 1 or 0, depending on whether a custom release is enabled.
                analogActuationPoint.State = 1;
                // Macro mode casts the button model's PrimaryActuationLevel straight to uint. The
                // view-model path instead passes its PrimaryActuationLevel through
                // UtilityFunctions.ConvertFromUIActuationPoints, so the two sources are not
                // treated the same way.
                analogActuationPoint.Value = _isMacro ? (uint)buttonModel.ActuationPointList[mappingIndex].PrimaryActuationLevel :
                                                        UtilityFunctions.ConvertFromUIActuationPoints(ButtonAssignmentsVMList[mappingIndex].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel);

                // Same find-or-create rule as for the press point, keyed on the same 1-based
                // level, so each level's press and release entries share a Level value.
                AnalogActuationReleasePoint actuationReleasePoint = mapping.KeyInputAnalog.ActuationReleases.FirstOrDefault(a => a.Level == mappingIndex + 1);

                if (actuationReleasePoint == null)
                {
                    actuationReleasePoint = new AnalogActuationReleasePoint();
                    actuationReleasePoint.Level = (uint)(mappingIndex + 1);
                    mapping.KeyInputAnalog.ActuationReleases.Add(actuationReleasePoint);
                }
                // CustomReleaseEnabled true gives State 1 and false gives 0. It comes from the
                // macro model or the view model, following the same _isMacro choice as the values.
                actuationReleasePoint.State = (uint)(_isMacro ? (buttonModel.ActuationPointList[mappingIndex].CustomReleaseEnabled ? 1 : 0)
                                                          : (ButtonAssignmentsVMList[mappingIndex].ActuationPointDataContext.ActuationPoint.CustomReleaseEnabled ? 1 : 0));
                // Value is written even when State is 0, so a disabled custom release still
                // carries the last release level.
                actuationReleasePoint.Value = _isMacro ? (uint)buttonModel.ActuationPointList[mappingIndex].CustomReleaseLevel :
                                                        UtilityFunctions.ConvertFromUIActuationPoints(ButtonAssignmentsVMList[mappingIndex].ActuationPointDataContext.ActuationPoint.CustomReleaseLevel);
            }
        }

        #endregion

        #region Joystick

        /// <summary>
        /// Reads the trimmed SelectedDirectionFunction.Function text of the model at mappingIndex
        /// and compares it with each known label in turn. The first match sets the axis slots. The
        /// model must be a JoystickModel, or the cast throws InvalidCastException. If no label
        /// matches, the assignment is left unchanged.
        /// </summary>
        private void SetJoyStickModeDirection(Mapping objMapping, int mappingIndex)
        {
            // Labels come from application resources. If a key is missing, TryFindResource gives
            // null, and interpolating null yields an empty string, so "Left" would become " (X-)"
            // in the comparisons.
            string strJoyStickLeftRightMapping = Application.Current.TryFindResource("Left")?.ToString();
            string strJoyStickRightRightMapping = Application.Current.TryFindResource("Right")?.ToString();
            string strJoyStickUpUpMapping = Application.Current.TryFindResource("Up")?.ToString();
            string strJoyStickDownDownMapping = Application.Current.TryFindResource("Down")?.ToString();
            string strJoyStickUpLeftMapping = Application.Current.TryFindResource("TopLeft")?.ToString();
            string strJoyStickUpRightMapping = Application.Current.TryFindResource("TopRight")?.ToString();
            string strJoyStickDownLeftMapping = Application.Current.TryFindResource("BottomLeft")?.ToString();
            string strJoyStickDownRightMapping = Application.Current.TryFindResource("BottomRight")?.ToString();

            // The sign in a label decides the movement: "+" means Forward and "-" means Backward.
            // Right (X+) is X Forward, and Up (Y-) is Y Backward.
            if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == $"{strJoyStickRightRightMapping} (X+)")
            {
                // Single-axis choices clear slots 2 and 3. SetAssignmentBasedOnJoyStickAxis treats
                // a non-None JoysticAxis2 as a diagonal, so a leftover second axis would be read
                // back as a diagonal label.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.X;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Forward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == $"{strJoyStickLeftRightMapping} (X-)")
            {
                // Left (X-) puts X in slot 1 with Backward movement.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.X;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Backward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == $"{strJoyStickUpUpMapping} (Y-)")
            {
                // Up is the negative Y direction, so it is stored as Y with Backward movement.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.Y;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Backward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == $"{strJoyStickDownDownMapping} (Y+)")
            {
                // Down (Y+) is stored as Y Forward, the reverse of Up.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.Y;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Forward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == "Z+")
            {
                // The Z and rotational labels are plain literals without a resource prefix. Each
                // is the enum name plus a sign, which is exactly the text
                // SetAssignmentBasedOnJoyStickAxis rebuilds.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.Z;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Forward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == "Z-")
            {
                // Z- maps to Z Backward, with the secondary slots cleared as for every single-axis
                // choice.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.Z;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Backward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == $"{strJoyStickUpRightMapping} (X+, Y-)")
            {
                // Diagonals always put X in slot 1 and Y in slot 2, and clear only slot 3. The
                // reverse method formats slot 1 before slot 2, so it rebuilds "(X+, Y-)" for this
                // TopRight case.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.X;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Forward;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.Y;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.Backward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == $"{strJoyStickUpLeftMapping} (X-, Y-)")
            {
                // TopLeft is negative on both axes: X Backward in slot 1 and Y Backward in slot 2,
                // read back as "(X-, Y-)".
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.X;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Backward;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.Y;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.Backward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == $"{strJoyStickDownRightMapping} (X+, Y+)")
            {
                // BottomRight is positive on both axes: X Forward and Y Forward, read back as
                // "(X+, Y+)".
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.X;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Forward;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.Y;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.Forward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == $"{strJoyStickDownLeftMapping} (X-, Y+)")
            {
                // BottomLeft mixes the signs: X Backward and Y Forward, read back as "(X-, Y+)".
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.X;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Backward;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.Y;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.Forward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == "rX+")
            {
                // rX+ selects the rX axis with Forward movement and no secondary axis.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.rX;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Forward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == "rX-")
            {
                // rX- selects the rX axis with Backward movement.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.rX;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Backward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == "rY+")
            {
                // rY+ selects the rY axis with Forward movement.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.rY;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Forward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == "rY-")
            {
                // rY- selects the rY axis with Backward movement.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.rY;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Backward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == "rZ+")
            {
                // rZ+ selects the rZ axis with Forward movement.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.rZ;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Forward;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction.Function.Trim() == "rZ-")
            {
                // rZ- selects the rZ axis with Backward movement.
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.None;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.rZ;
                objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Backward;
            }
        }

        /// <summary>
        /// Inverse of SetJoyStickModeDirection: builds the direction label from the axis slots and
        /// writes it into AssignmentValue at mappingIndex of the first ButtonModel in objButton.
        /// objButton must hold at least one button; on an empty sequence FirstOrDefault returns
        /// null and the member access throws. Combinations with no matching case leave
        /// AssignmentValue untouched.
        /// </summary>
        private void SetAssignmentBasedOnJoyStickAxis(Mapping objMapping, IEnumerable<ButtonModel> objButton, int mappingIndex)
        {
            //Joy Stick Mappings 
            string strJoyStickLeftRightMapping = Application.Current.TryFindResource("Left")?.ToString();
            // These resource keys and suffixes match the ones SetJoyStickModeDirection compares
            // against, so a label written here is selected correctly when read back.
            string strJoyStickRightRightMapping = Application.Current.TryFindResource("Right")?.ToString();
            string strJoyStickUpUpMapping = Application.Current.TryFindResource("Up")?.ToString();
            string strJoyStickDownDownMapping = Application.Current.TryFindResource("Down")?.ToString();
            string strJoyStickUpLeftMapping = Application.Current.TryFindResource("TopLeft")?.ToString();
            string strJoyStickUpRightMapping = Application.Current.TryFindResource("TopRight")?.ToString();
            string strJoyStickDownLeftMapping = Application.Current.TryFindResource("BottomLeft")?.ToString();
            string strJoyStickDownRightMapping = Application.Current.TryFindResource("BottomRight")?.ToString();

            // An empty second slot means a single-axis assignment. Anything else is handled below
            // as a two-axis diagonal.
            if (objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 == JoysticAxis.None)
            {
                // An axis of None, or any axis without a case, writes nothing.
                switch (objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis)
                {
                    case JoysticAxis.X:
                        // For X, only Forward and Backward produce a label. Any other movement
                        // value leaves the assignment unchanged.
                        switch (objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement)
                        {
                            case JoysticMovement.Forward:
                                // X Forward is labelled with the "Right" resource text plus "
                                // (X+)".
                                objButton.FirstOrDefault()
                                    .AssignmentList[mappingIndex].AssignmentValue = $"{strJoyStickRightRightMapping} (X+)";
                                break;

                            case JoysticMovement.Backward:
                                // X Backward becomes the "Left" text plus " (X-)".
                                objButton.FirstOrDefault()
                                        .AssignmentList[mappingIndex].AssignmentValue = $"{strJoyStickLeftRightMapping} (X-)";
                                break;
                        }
                        break;

                    case JoysticAxis.Y:
                        // For Y, Forward is the downward direction and Backward the upward one,
                        // matching how SetJoyStickModeDirection stores Down and Up.
                        switch (objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement)
                        {
                            case JoysticMovement.Forward:
                                // Y Forward becomes the "Down" text plus " (Y+)".
                                objButton.FirstOrDefault()
                                        .AssignmentList[mappingIndex].AssignmentValue = $"{strJoyStickDownDownMapping} (Y+)";
                                break;

                            case JoysticMovement.Backward:
                                // Y Backward becomes the "Up" text plus " (Y-)".
                                objButton.FirstOrDefault()
                                        .AssignmentList[mappingIndex].AssignmentValue = $"{strJoyStickUpUpMapping} (Y-)";
                                break;
                        }
                        break;

                    case JoysticAxis.Z:
                        // The enum name supplies the letter, so Z Forward gives "Z+". Any movement
                        // other than Forward, including None, gives the "-" sign, for example
                        // "Z-".
                        objButton.FirstOrDefault()
                                .AssignmentList[mappingIndex].AssignmentValue = $"{objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis}{(objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement != JoysticMovement.Forward ? "-" : "+")}";
                        break;

                    case JoysticAxis.rX:
                        // rX uses a literal prefix. Forward gives "rX+" and every other movement
                        // gives "rX-".
                        objButton.FirstOrDefault()
                                .AssignmentList[mappingIndex].AssignmentValue = $"rX{(objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement != JoysticMovement.Forward ? "-" : "+")}";
                        break;

                    case JoysticAxis.rY:
                        // Same pattern as rX: "rY+" for Forward and "rY-" for anything else.
                        objButton.FirstOrDefault()
                                .AssignmentList[mappingIndex].AssignmentValue = $"rY{(objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement != JoysticMovement.Forward ? "-" : "+")}";
                        break;

                    case JoysticAxis.rZ:
                        // Same pattern: "rZ+" for Forward and "rZ-" for anything else.
                        objButton.FirstOrDefault()
                                .AssignmentList[mappingIndex].AssignmentValue = $"rZ{(objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement != JoysticMovement.Forward ? "-" : "+")}";
                        break;
                }
            }
            else
            {
                // Builds a key from slots 1 and 2, with non-Forward read as "-". For example, X
                // Forward with Y Backward gives "(X+, Y-)". Slot 3 is not consulted.
                string strJoyStickAxis = $"({objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis}{(objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement != JoysticMovement.Forward ? "-" : "+")}, " +
                                   $"{objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2}{(objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 != JoysticMovement.Forward ? "-)" : "+)")}";

                // Only the four X-then-Y sign combinations match. A pair with Y first, or one
                // involving Z or a rotational axis, writes nothing.
                switch (strJoyStickAxis)
                {
                    case "(X+, Y-)":
                        // "(X+, Y-)" is shown with the "TopRight" resource text in front.
                        objButton.FirstOrDefault()
                                    .AssignmentList[mappingIndex].AssignmentValue = $"{strJoyStickUpRightMapping} (X+, Y-)";
                        break;

                    case "(X-, Y-)":
                        // "(X-, Y-)" is shown with the "TopLeft" resource text.
                        objButton.FirstOrDefault()
                                    .AssignmentList[mappingIndex].AssignmentValue = $"{strJoyStickUpLeftMapping} (X-, Y-)";
                        break;

                    case "(X+, Y+)":
                        // "(X+, Y+)" is shown with the "BottomRight" resource text.
                        objButton.FirstOrDefault()
                                    .AssignmentList[mappingIndex].AssignmentValue = $"{strJoyStickDownRightMapping} (X+, Y+)";
                        break;

                    case "(X-, Y+)":
                        // "(X-, Y+)" is shown with the "BottomLeft" resource text.
                        objButton.FirstOrDefault()
                                    .AssignmentList[mappingIndex].AssignmentValue = $"{strJoyStickDownLeftMapping} (X-, Y+)";
                        break;
                }
            }
        }

        #endregion

        #endregion
        
    }
}
