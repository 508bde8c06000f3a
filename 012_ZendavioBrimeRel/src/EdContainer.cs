/*
 * Lays out a container's child components and keeps nested containers in step. Each alignment pass
 * builds a fresh AlignResolver. It first places edges that stick to a sibling's edge, then docks
 * components to the container's sides and fills the centre, repeating docking while anchor rules
 * still move something, and finally re-runs the sticks against the moved references. DisableAlign
 * and EnableAlign keep a nesting count: while this container or any ancestor holds a nonzero
 * count, alignment requests only set fNeedsAlign, and the count returning to zero realigns every
 * flagged container in the subtree. The remaining members walk the component tree to look up,
 * hit-test, reorder, emit WPF controls and track changed bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.Windows;
using System.Windows.Markup;
using Zendavio.SQL.Module;

namespace Zendavio.BrimeRel
{
    //------------------------------------------------------------------------------

    public abstract class EdContainer : EdComponent
    {
        /// <summary>
        /// Set when an alignment request arrives while alignment is disabled here or above;
        /// EnableAlign replays it once the count is back to zero, and a completed pass clears it.
        /// </summary>
        private bool fNeedsAlign;
        /// <summary>
        /// Nesting depth of DisableAlign calls. Each DisableAlign must be matched by one
        /// EnableAlign, because the replay in EnableAlign only fires when the count lands exactly
        /// on zero.
        /// </summary>
        private int fAlignDisabledCount;

        /// <summary>
        /// Direct children only. Their order drives the order in which sticks are registered and
        /// anchors are processed, and SetIndex changes it.
        /// </summary>
        public Collection<EdComponent> Components;

        //------------------------------------------------------------------------------

        protected EdContainer() { }

        //------------------------------------------------------------------------------

        protected EdContainer(EdContainer aContainer) : base(aContainer) { }

        //------------------------------------------------------------------------------

        protected override void Initialize()
        {
            // The base runs first; Components is created only here, so it stays null until
            // Initialize has run.
            base.Initialize();

            Components = new Collection<EdComponent>();
        }

        //------------------------------------------------------------------------------

        class AlignResolver
        {
            /// <summary>
            /// None is what RefAlignSide returns for any value that is not a stick, and it matches
            /// no case in the stick switches. HorizontalCenter and VerticalCenter are the fill
            /// passes between opposite docks.
            /// </summary>
            enum enAlignSide { Left, Right, Top, Bottom, HorizontalCenter, VerticalCenter, None }

            /// <summary>
            /// One entry per component per docking pass; fPosition is the sort key that puts the
            /// components nearest the docked edge first.
            /// </summary>
            class AlignData
            {
                internal EdComponent fComponent;
                internal int fPosition;
                internal enAlignSide fAlignSide;
            }

            /// <summary>
            /// One entry per stuck edge, so a component with all four edges stuck owns four
            /// entries, found in sequence through FindData.
            /// </summary>
            class AlignStickData
            {
                internal EdComponent fComponent;
                internal EdComponent fRefComponent;
                internal enAlignSide fAlignSide;
                internal enAlignSide fRefAlignSide;
                internal int fOffset;
                /// <summary>
                /// Set while the entry is being aligned; meeting it again during the same descent
                /// means a cycle of references.
                /// </summary>
                internal bool fProcessing;
                internal bool fAligned;
                /// <summary>
                /// Never cleared inside the resolver, so the reference's visibility is queried once
                /// per entry, during the first DoAlignSticks call.
                /// </summary>
                internal bool fVisibilityResolved;
            }

            private EdContainer fContainer;
            /// <summary>
            /// Optional component that gets its docking entry and its anchor handling ahead of the
            /// others; ReAlign passes null.
            /// </summary>
            private EdComponent fAlignComponent;
            /// <summary>
            /// Rebuilt on every DoAlignAnchors call; it holds fAlignComponent first, then the
            /// visible children.
            /// </summary>
            private Collection<EdComponent> fAnchorCollection;
            /// <summary>
            /// Rebuilt for each side in DoAlignSide and also read by CollisionOffset, so
            /// CollisionOffset only makes sense during a DoAlignSide pass.
            /// </summary>
            private List<AlignData> fAlignList;
            /// <summary>
            /// Filled once by StartAlign and reused by both DoAlignSticks calls of a pass.
            /// </summary>
            private Collection<AlignStickData> fStickAlignCollection;

            //------------------------------------------------------------------------------

            public AlignResolver(EdContainer aContainer, EdComponent aAlignComponent)
            {
                fContainer = aContainer;
                fAlignComponent = aAlignComponent;
                fAnchorCollection = new Collection<EdComponent>();
                fAlignList = new List<AlignData>();
                fStickAlignCollection = new Collection<AlignStickData>();
            }

            //------------------------------------------------------------------------------

            private AlignStickData FindData(EdComponent aComponent, ref int aStart)
            {
                // Scans from aStart and writes back the hit index, so a caller that increments
                // aStart and calls again walks every entry of the same component in turn; null
                // ends the walk.
                for (int i = aStart; i < fStickAlignCollection.Count; i++)
                {
                    if (ReferenceEquals(aComponent, fStickAlignCollection[i].fComponent))
                    {
                        aStart = i;
                        return fStickAlignCollection[i];
                    }
                }
                return null;
            }

            //------------------------------------------------------------------------------

            private bool HandleVisibility(AlignStickData aData)
            {
                // Already handled entries return at once. A true result marks re-entry on an entry
                // still in progress, the same cycle signal that DoAlignComponentSticks uses.
                if (aData.fVisibilityResolved)
                {
                    return false;
                }

                if (aData.fProcessing)
                {
                    return true; //recursion detected
                }

                // The flag brackets the IsVisible call so that re-entry into this entry during the
                // call is reported instead of recursing.
                aData.fProcessing = true;

                if (aData.fRefComponent != null)
                {
                    aData.fRefComponent.IsVisible(EdCoordinateConvertor.enDrawingMode.Normal);
                }

                aData.fProcessing = false;
                aData.fVisibilityResolved = true;
                return false;
            }

            //------------------------------------------------------------------------------

            private bool DoAlignComponentSticks(AlignStickData aData)
            {
                // Aligned entries are skipped, so a reference reached from several dependents is
                // placed only once per DoAlignSticks call.
                if (aData.fAligned)
                {
                    return false;
                }

                // A true result means a cycle was met. Every caller returns it straight up, and
                // the entries on that path are left without fAligned.
                if (aData.fProcessing)
                {
                    return true; //recursion detected
                }

                aData.fProcessing = true;

                //do reference component first
                int lStart = 0;
                // Every stick entry of the reference component that can move the edge we read is
                // aligned first, so the value read below is already final.
                AlignStickData lRefData = FindData(aData.fRefComponent, ref lStart);

                while (lRefData != null)
                {
                    switch (aData.fRefAlignSide)
                    {
                        case enAlignSide.Left:
                            // The reference's Left edge moves if its own Left is stuck, or if its
                            // Right is stuck while its Left is free, because then the whole
                            // component is shifted. For example, a reference with Right stuck and
                            // TempLeft alNone is aligned first, and only then is its Left read.
                            if ((lRefData.fAlignSide == enAlignSide.Left) || 
                                ((lRefData.fAlignSide == enAlignSide.Right) && 
                                 (lRefData.fComponent.Align.TempLeft == enEdAlign.alNone)))
                            {
                                if (DoAlignComponentSticks(lRefData))
                                {
                                    return true;
                                }
                            }
                            break;
                        case enAlignSide.Right:
                            // Mirror of the Left case: the reference's Right moves through its own
                            // Right stick, or through a Left stick when its Right edge is free.
                            if ((lRefData.fAlignSide == enAlignSide.Right) || 
                                ((lRefData.fAlignSide == enAlignSide.Left) && 
                                 (lRefData.fComponent.Align.TempRight == enEdAlign.alNone)))
                            {
                                if (DoAlignComponentSticks(lRefData))
                                {
                                    return true;
                                }
                            }
                            break;
                        case enAlignSide.Top:
                            // Same rule vertically: a Top stick, or a Bottom stick on a reference
                            // whose top is free, can move its Top edge.
                            if ((lRefData.fAlignSide == enAlignSide.Top) || 
                                ((lRefData.fAlignSide == enAlignSide.Bottom) && 
                                 (lRefData.fComponent.Align.TempTop == enEdAlign.alNone)))
                            {
                                if (DoAlignComponentSticks(lRefData))
                                {
                                    return true;
                                }
                            }
                            break;
                        case enAlignSide.Bottom:
                            if ((lRefData.fAlignSide == enAlignSide.Bottom) || 
                                ((lRefData.fAlignSide == enAlignSide.Top) && 
                                 (lRefData.fComponent.Align.TempBottom == enEdAlign.alNone)))
                            {
                                if (DoAlignComponentSticks(lRefData))
                                {
                                    return true;
                                }
                            }
                            break;
                    }

                    // Steps past the entry just found; without this the search would return the
                    // same entry forever.
                    lStart++;
                    lRefData = FindData(aData.fRefComponent, ref lStart);
                }

                //handle component visibility
                if (!aData.fComponent.IsVisible(EdCoordinateConvertor.enDrawingMode.Normal))
                {
                    // An invisible component keeps its bounds and is not marked aligned, so the
                    // next DoAlignSticks call tries it again.
                    aData.fProcessing = false;
                    return false;
                }

                //handle component and stick
                Rectangle lBounds = aData.fComponent.Bounds;
                // Target coordinate for the stuck edge: the chosen reference edge plus the stored
                // offset.
                int lData;

                switch (aData.fAlignSide)
                {
                    case enAlignSide.Left:
                        // With alStickSame the reference side equals ours; with alStickOpposite it
                        // is the opposite one, for example our Left against the reference's Right.
                        if (aData.fRefAlignSide == enAlignSide.Left)
                        {
                            lData = aData.fRefComponent.Left;
                        }
                        else
                        {
                            lData = aData.fRefComponent.Bounds.Right;
                        }
                        lData += aData.fOffset;
                        // If the opposite edge is free, the component moves and keeps its width.
                        // For example, reference Right 100 and offset 5 give 105, and bounds Left
                        // 20, width 50 are shifted by 85 to Left 105.
                        if (aData.fComponent.Align.TempRight == enEdAlign.alNone)
                        {
                            lBounds.Offset(lData - lBounds.Left, 0);
                        }
                        else
                        {
                            // Otherwise the right edge stays put and only the left edge moves.
                            // With the same target 105 and bounds Left 20, width 200, the width
                            // becomes 200 + 20 - 105 = 115, so the right edge stays at 220.
                            lBounds = new Rectangle(lData, lBounds.Top, lBounds.Width + lBounds.Left - lData, lBounds.Height);
                        }
                        break;
                    case enAlignSide.Right:
                        // Here the component's Right edge is placed on the reference edge plus
                        // offset.
                        if (aData.fRefAlignSide == enAlignSide.Left)
                        {
                            lData = aData.fRefComponent.Left;
                        }
                        else
                        {
                            lData = aData.fRefComponent.Bounds.Right;
                        }
                        lData += aData.fOffset;
                        if (aData.fComponent.Align.TempLeft == enEdAlign.alNone)
                        {
                            // A free left edge means a shift: for example, target 300 and bounds
                            // Right 250 move the component by 50.
                            lBounds.Offset(lData - lBounds.Right, 0);
                        }
                        else
                        {
                            // A held left edge keeps Location and sets the width to the target
                            // minus Left, so the right edge lands on the target.
                            lBounds = new Rectangle(lBounds.Location, new Size(lData - lBounds.Left, lBounds.Height));
                        }
                        break;
                    case enAlignSide.Top:
                        if (aData.fRefAlignSide == enAlignSide.Top)
                        {
                            lData = aData.fRefComponent.Top;
                        }
                        else
                        {
                            lData = aData.fRefComponent.Bounds.Bottom;
                        }
                        lData += aData.fOffset;
                        // Vertical counterpart of the Left case: move when the bottom is free,
                        // otherwise resize so the bottom edge stays put.
                        if (aData.fComponent.Align.TempBottom == enEdAlign.alNone)
                        {
                            lBounds.Offset(0, lData - lBounds.Top);
                        }
                        else
                        {
                            lBounds = new Rectangle(lBounds.Left, lData, lBounds.Width, lBounds.Height + lBounds.Top - lData);
                        }
                        break;
                    case enAlignSide.Bottom:
                        if (aData.fRefAlignSide == enAlignSide.Top)
                        {
                            lData = aData.fRefComponent.Top;
                        }
                        else
                        {
                            lData = aData.fRefComponent.Bounds.Bottom;
                        }
                        lData += aData.fOffset;
                        // Vertical counterpart of the Right case: shift when the top is free,
                        // otherwise keep Top and set the height so the bottom lands on the target.
                        if (aData.fComponent.Align.TempTop == enEdAlign.alNone)
                        {
                            lBounds.Offset(0, lData - lBounds.Bottom);
                        }
                        else
                        {
                            lBounds = new Rectangle(lBounds.Location, new Size(lBounds.Width, lData - lBounds.Top));
                        }
                        break;
                }

                // The Bounds setter is reached only when the computed rectangle differs.
                if (!aData.fComponent.Bounds.Equals(lBounds))
                {
                    aData.fComponent.Bounds = lBounds;
                }

                // The entry is marked aligned only on this path, after the component was actually
                // placed.
                aData.fProcessing = false;
                aData.fAligned = true;

                return false;
            }

            //------------------------------------------------------------------------------

            private void DoAlignSticks()
            {
                // Clears fAligned on every entry first, so a second call of a pass recomputes all
                // sticks against references that docking or anchoring may have moved.
                foreach (AlignStickData lData in fStickAlignCollection)
                {
                    lData.fAligned = false;
                    HandleVisibility(lData);
                }

                // Dependencies are resolved by recursion inside DoAlignComponentSticks, so the
                // order of the collection does not decide which entry is placed first.
                foreach (AlignStickData lData in fStickAlignCollection)
                {
                    DoAlignComponentSticks(lData);
                }
            }

            //------------------------------------------------------------------------------

            private enAlignSide RefAlignSide(enEdAlign aAlign, enAlignSide aSide)
            {
                // alStickSame sticks an edge to the same edge of the reference.
                // alStickOpposite sticks it to the opposite edge, for example Left to the
                // reference's Right. Any other value yields None, which matches no case in the
                // later switches.
                switch (aAlign)
                {
                    case enEdAlign.alStickSame:
                        return aSide;
                    case enEdAlign.alStickOpposite:
                        switch (aSide)
                        {
                            case enAlignSide.Left:
                                return enAlignSide.Right;
                            case enAlignSide.Right:
                                return enAlignSide.Left;
                            case enAlignSide.Top:
                                return enAlignSide.Bottom;
                            case enAlignSide.Bottom:
                                return enAlignSide.Top;
                        }
                        break;
                }

                return enAlignSide.None;
            }

            //------------------------------------------------------------------------------

            private void AddStickAlignData(EdComponent aComponent, enEdAlign aAlign, enAlignSide aSide, EdComponent aRefComponent, int aOffset)
            {
                AlignStickData lAlignStickData = new AlignStickData();
                lAlignStickData.fComponent = aComponent;
                lAlignStickData.fOffset = aOffset;
                lAlignStickData.fAlignSide = aSide;
                // The stored reference side comes from the stick type; a non-stick value yields
                // None.
                lAlignStickData.fRefAlignSide = RefAlignSide(aAlign, aSide);
                lAlignStickData.fRefComponent = aRefComponent;

                fStickAlignCollection.Add(lAlignStickData);
            }

            //------------------------------------------------------------------------------

            private bool StartAlign()
            {
                // Registers every stuck edge whose reference still exists and prepares each
                // component's Temp settings. It returns whether any component departs from the
                // default Left/Top anchoring, and if none does, ResolveAlign does nothing at all.
                bool lNeedsDoAlign = false;
                EdComponent lRefLeft, lRefTop, lRefRight, lRefBottom;
                // A stick reference is looked up among the direct children only, through
                // ComponentByID.
                foreach (EdComponent lComponent in fContainer.Components)
                {
                    // A stick whose reference ID is no longer in this container falls back to an
                    // anchor. Left and Top fall back to alAnchor, while Right and Bottom fall back to
                    // alNone. This is the container's default anchoring, which the check below
                    // also treats as needing no alignment.
                    if ((lComponent.Align.Left == enEdAlign.alStickOpposite) || (lComponent.Align.Left == enEdAlign.alStickSame))
                    {
                        lRefLeft = fContainer.ComponentByID(lComponent.Align.LeftRef);
                        if (lRefLeft == null)
                        {
                            lComponent.Align.Left = enEdAlign.alAnchor;
                            lComponent.Align.LeftOffset = 0;
                            lComponent.Align.LeftRef = "";
                        }
                        else
                        {
                            AddStickAlignData(lComponent, lComponent.Align.Left, enAlignSide.Left, lRefLeft, lComponent.Align.LeftOffset);
                        }
                    }

                    if ((lComponent.Align.Top == enEdAlign.alStickOpposite) || (lComponent.Align.Top == enEdAlign.alStickSame))
                    {
                        lRefTop = fContainer.ComponentByID(lComponent.Align.TopRef);
                        if (lRefTop == null)
                        {
                            lComponent.Align.Top = enEdAlign.alAnchor;
                            lComponent.Align.TopOffset = 0;
                            lComponent.Align.TopRef = "";
                        }
                        else
                        {
                            AddStickAlignData(lComponent, lComponent.Align.Top, enAlignSide.Top, lRefTop, lComponent.Align.TopOffset);
                        }
                    }

                    if ((lComponent.Align.Right == enEdAlign.alStickOpposite) || (lComponent.Align.Right == enEdAlign.alStickSame))
                    {
                        lRefRight = fContainer.ComponentByID(lComponent.Align.RightRef);
                        if (lRefRight == null)
                        {
                            lComponent.Align.Right = enEdAlign.alNone;
                            lComponent.Align.RightOffset = 0;
                            lComponent.Align.RightRef = "";
                        }
                        else
                        {
                            AddStickAlignData(lComponent, lComponent.Align.Right, enAlignSide.Right, lRefRight, lComponent.Align.RightOffset);
                        }
                    }

                    if ((lComponent.Align.Bottom == enEdAlign.alStickOpposite) || (lComponent.Align.Bottom == enEdAlign.alStickSame))
                    {
                        lRefBottom = fContainer.ComponentByID(lComponent.Align.BottomRef);
                        if (lRefBottom == null)
                        {
                            lComponent.Align.Bottom = enEdAlign.alNone;
                            lComponent.Align.BottomOffset = 0;
                            lComponent.Align.BottomRef = "";
                        }
                        else
                        {
                            AddStickAlignData(lComponent, lComponent.Align.Bottom, enAlignSide.Bottom, lRefBottom, lComponent.Align.BottomOffset);
                        }
                    }

                    // Runs for every component, stuck or not. The later passes read only the Temp
                    // values, so it must come before them.
                    lComponent.Align.SetupTempAlign();

                    // One component outside the default is enough to run the full pass over all
                    // components.
                    if (lComponent.Align.Left != enEdAlign.alAnchor || lComponent.Align.Top != enEdAlign.alAnchor || lComponent.Align.Right != enEdAlign.alNone || lComponent.Align.Bottom != enEdAlign.alNone)
                    {
                        lNeedsDoAlign = true;
                    }


                }

                return lNeedsDoAlign;
            }

            //------------------------------------------------------------------------------

            private void AddData(EdComponent aComponent, int aPosition, enAlignSide aSide)
            {
                // Appends without checking for an existing entry; DoAlignSide guards against
                // adding fAlignComponent twice.
                AlignData lData = new AlignData();
                lData.fComponent = aComponent;
                lData.fPosition = aPosition;
                lData.fAlignSide = aSide;

                fAlignList.Add(lData);
            }

            //------------------------------------------------------------------------------

            private void AddControlData(EdComponent aComponent, enAlignSide aSide)
            {
                // Right and Bottom docks are keyed by their negated far edge, so an ascending sort
                // puts the component closest to that side first. For example, Rights 300 and 250
                // become -300 and -250, and the one at 300 is placed first.
                switch (aSide)
                {
                    case enAlignSide.Left:
                        AddData(aComponent, aComponent.Left, aSide);
                        break;
                    case enAlignSide.Right:
                        AddData(aComponent, -aComponent.Bounds.Right, aSide);
                        break;
                    case enAlignSide.Top:
                        AddData(aComponent, aComponent.Top, aSide);
                        break;
                    case enAlignSide.Bottom:
                        AddData(aComponent, -aComponent.Bounds.Bottom, aSide);
                        break;
                }
            }

            //------------------------------------------------------------------------------

            private void AddComponentToList(EdComponent aComponent, enAlignSide aSide)
            {
                // Invisible components take no part in docking and are not obstacles for others.
                if (!aComponent.IsVisible(EdCoordinateConvertor.enDrawingMode.Normal))
                {
                    return;
                }

                switch (aSide)
                {
                    case enAlignSide.Left:
                        // A single-side dock requires that side to be alAlign and the opposite
                        // side not to be; a component aligned on both sides is left to the centre
                        // pass.
                        if ((aComponent.Align.TempLeft == enEdAlign.alAlign) && (aComponent.Align.TempRight != enEdAlign.alAlign))
                        {
                            AddControlData(aComponent, aSide);
                        }
                        break;
                    case enAlignSide.Right:
                        if ((aComponent.Align.TempRight == enEdAlign.alAlign) && (aComponent.Align.TempLeft != enEdAlign.alAlign))
                        {
                            AddControlData(aComponent, aSide);
                        }
                        break;
                    case enAlignSide.Top:
                        if ((aComponent.Align.TempTop == enEdAlign.alAlign) && (aComponent.Align.TempBottom != enEdAlign.alAlign))
                        {
                            AddControlData(aComponent, aSide);
                        }
                        break;
                    case enAlignSide.Bottom:
                        if ((aComponent.Align.TempBottom == enEdAlign.alAlign) && (aComponent.Align.TempTop != enEdAlign.alAlign))
                        {
                            AddControlData(aComponent, aSide);
                        }
                        break;
                    case enAlignSide.HorizontalCenter:
                        {
                            // Both sides alAlign makes a centre-fill entry with position 0.
                            // Aligned on one side only, the component is added under that side
                            // instead.
                            bool lLeftNone = (aComponent.Align.TempLeft == enEdAlign.alAlign);
                            bool lRightNone = (aComponent.Align.TempRight == enEdAlign.alAlign);
                            if (lLeftNone && lRightNone)
                            {
                                AddData(aComponent, 0, enAlignSide.HorizontalCenter);
                            }
                            else
                            {
                                // These Left or Right entries are never moved in the centre pass,
                                // because DoAlignSide only places entries whose side equals the
                                // pass side. They serve only as obstacles for CollisionOffset.
                                if (lLeftNone)
                                {
                                    AddControlData(aComponent, enAlignSide.Left);
                                }
                                else if (lRightNone)
                                {
                                    AddControlData(aComponent, enAlignSide.Right);
                                }
                            }
                        }
                        break;
                    case enAlignSide.VerticalCenter:
                        {
                            // Vertical counterpart of the horizontal centre case: both sides
                            // alAlign fills, one side only becomes an obstacle entry for Top or
                            // Bottom.
                            bool lTopNone = (aComponent.Align.TempTop == enEdAlign.alAlign);
                            bool lBottomNone = (aComponent.Align.TempBottom == enEdAlign.alAlign);
                            if (lTopNone && lBottomNone)
                            {
                                AddData(aComponent, 0, enAlignSide.VerticalCenter);
                            }
                            else
                            {
                                if (lTopNone)
                                {
                                    AddControlData(aComponent, enAlignSide.Top);
                                }
                                else if (lBottomNone)
                                {
                                    AddControlData(aComponent, enAlignSide.Bottom);
                                }
                            }
                        }
                        break;
                }
            }

            //------------------------------------------------------------------------------

            private int CollisionOffset(EdComponent aComponent, enAlignSide aSide, bool aScanAll)
            {
                // Returns how far from the docked side the component must sit to clear earlier
                // docks on that side. Only list entries that overlap its band count: for Left and
                // Right docks, entries that overlap it vertically.
                EdRect lBounds = aComponent.BoundsRect;

                // Stretching the rectangle to the full int range along the docking axis turns it
                // into a band, so any entry sharing its vertical range (or horizontal range for
                // Top/Bottom) intersects it.
                switch (aSide)
                {
                    case enAlignSide.Left:
                    case enAlignSide.Right:
                        lBounds.Left = int.MinValue;
                        lBounds.Right = int.MaxValue;
                        break;
                    case enAlignSide.Top:
                    case enAlignSide.Bottom:
                        lBounds.Top = int.MinValue;
                        lBounds.Bottom = int.MaxValue;
                        break;
                    // Centre values are not valid here; callers pass Left, Right, Top or Bottom.
                    default:
                        return 0;
                }

                int lCollisionOffset = 0;
                foreach (AlignData lData in fAlignList)
                {
                    // Without aScanAll the scan stops at the component itself, so only entries
                    // sorted before it, closer to the edge, push it inward. The centre passes scan
                    // the whole list.
                    if (ReferenceEquals(lData.fComponent, aComponent))
                    {
                        if (!aScanAll)
                        {
                            break;
                        }
                    }
                    else if (lData.fAlignSide == aSide)
                    {
                        Rectangle lCollisionRect = lData.fComponent.Bounds;
                        if (lCollisionRect.IntersectsWith(lBounds.Bounds))
                        {
                            Rectangle lResultRect = lData.fComponent.Bounds;
                            lResultRect.Intersect(lBounds.Bounds);
                            switch (aSide)
                            {
                                case enAlignSide.Left:
                                    // For a Left dock the offset is the furthest right edge among
                                    // colliding left docks; an earlier dock spanning 0..80 gives
                                    // 80.
                                    lCollisionOffset = Math.Max(lCollisionOffset, lResultRect.Right);
                                    break;
                                case enAlignSide.Right:
                                    // For a Right dock the offset is the distance from the
                                    // parent's right side; with parent width 500 and a colliding
                                    // dock starting at 440 it is 60.
                                    lCollisionOffset = Math.Max(lCollisionOffset, aComponent.Parent.Bounds.Size.Width - lResultRect.Left);
                                    break;
                                case enAlignSide.Top:
                                    lCollisionOffset = Math.Max(lCollisionOffset, lResultRect.Bottom);
                                    break;
                                case enAlignSide.Bottom:
                                    lCollisionOffset = Math.Max(lCollisionOffset, aComponent.Parent.Bounds.Size.Height - lResultRect.Top);
                                    break;
                            }
                        }
                    }
                }

                return lCollisionOffset;
            }

            //------------------------------------------------------------------------------

            private void DoAlignSide(enAlignSide aSide)
            {
                // Runs once per side inside ResolveAlign's loop, rebuilding the list each time so
                // positions reflect the bounds left by earlier passes.
                fAlignList.Clear();

                // fAlignComponent is added first and then skipped in the loop, so it gets exactly
                // one entry even when it is also a child.
                if (fAlignComponent != null)
                {
                    AddComponentToList(fAlignComponent, aSide);
                }

                foreach (EdComponent lComponent in fContainer.Components)
                {
                    if (!ReferenceEquals(lComponent, fAlignComponent))
                    {
                        AddComponentToList(lComponent, aSide);
                    }
                }

                // Ascending order: Left and Top entries by their near edge, Right and Bottom by
                // their negated far edge, centre entries all at 0.
                fAlignList.Sort(delegate(AlignData lData1, AlignData lData2) { return lData1.fPosition - lData2.fPosition; });

                Rectangle lBounds;
                Size lParentSize;
                foreach (AlignData lData in fAlignList)
                {
                    // Entries added under another side are obstacles only and are never moved in
                    // this pass.
                    if (lData.fAlignSide == aSide)
                    {
                        EdComponent lComponent = lData.fComponent;
                        lBounds = lComponent.Bounds;
                        lParentSize = lComponent.Parent.Bounds.Size;
                        switch (aSide)
                        {
                            case enAlignSide.Left:
                                // The docked edge snaps to the parent's edge, pushed in past
                                // earlier docks. When the opposite anchor is alAnchor, the component
                                // also grows by the parent's size change since the anchor data was
                                // recorded.
                                lBounds.Offset(-lBounds.Left + CollisionOffset(lComponent, aSide, false), 0);
                                if (lComponent.Align.TempRight == enEdAlign.alAnchor)
                                {
                                    lBounds.Width += lParentSize.Width - lComponent.OriginalParentSize.Width;
                                }
                                break;
                            case enAlignSide.Right:
                                // The right edge goes to the container width minus the collision
                                // offset. If the left is anchored, the component widens leftward
                                // by the parent's growth: parent 400 to 500 with a dock at
                                // 450..500 gives Left 350, width 150.
                                lBounds.Offset(fContainer.Bounds.Width - lBounds.Right - CollisionOffset(lComponent, aSide, false), 0);
                                if (lComponent.Align.TempLeft == enEdAlign.alAnchor)
                                {
                                    lBounds.Offset(-lParentSize.Width + lComponent.OriginalParentSize.Width, 0);
                                    lBounds.Width += lParentSize.Width - lComponent.OriginalParentSize.Width;
                                }
                                break;
                            case enAlignSide.Top:
                                // Vertical counterpart of Left: the top edge goes to the collision
                                // offset, and a bottom anchor adds the parent's height growth.
                                lBounds.Offset(0, -lBounds.Top + CollisionOffset(lComponent, aSide, false));
                                if (lComponent.Align.TempBottom == enEdAlign.alAnchor)
                                {
                                    lBounds.Height += lParentSize.Height - lComponent.OriginalParentSize.Height;
                                }
                                break;
                            case enAlignSide.Bottom:
                                // Vertical counterpart of Right: the bottom edge goes to the
                                // container height minus the offset, and a top anchor extends the
                                // component upward by the parent's height growth.
                                lBounds.Offset(0, fContainer.Bounds.Height - lBounds.Bottom - CollisionOffset(lComponent, aSide, false));
                                if (lComponent.Align.TempTop == enEdAlign.alAnchor)
                                {
                                    lBounds.Offset(0, -lParentSize.Height + lComponent.OriginalParentSize.Height);
                                    lBounds.Height += lParentSize.Height - lComponent.OriginalParentSize.Height;
                                }
                                break;
                            case enAlignSide.HorizontalCenter:
                                // Fills the gap between the docks on both sides: with a left dock
                                // ending at 80, a right offset of 60 and width 500, the result is
                                // Left 80, width 360.
                                lBounds.Location = new Point(CollisionOffset(lComponent, enAlignSide.Left, true), lBounds.Top);
                                lBounds.Width = fContainer.Bounds.Width - lBounds.Left - CollisionOffset(lComponent, enAlignSide.Right, true);
                                break;
                            case enAlignSide.VerticalCenter:
                                // Same fill vertically between top and bottom docks.
                                lBounds.Location = new Point(lBounds.Left, CollisionOffset(lComponent, enAlignSide.Top, true));
                                lBounds.Height = fContainer.Bounds.Height - lBounds.Top - CollisionOffset(lComponent, enAlignSide.Bottom, true);
                                break;
                        }

                        // The assignment is bracketed by BeginAnchorMove and EndAnchorMove, and
                        // finally makes sure EndAnchorMove runs even if the assignment throws.
                        lComponent.BeginAnchorMove();
                        try
                        {
                            lComponent.Bounds = lBounds;
                        }
                        finally
                        {
                            lComponent.EndAnchorMove();
                        }
                    }
                }
            }

            //------------------------------------------------------------------------------

            private bool DoAlignAnchors()
            {
                // Applies anchor rules to fAlignComponent first, then to every visible child.
                // fAlignComponent is included without a visibility check.
                fAnchorCollection.Clear();

                if (fAlignComponent != null)
                {
                    fAnchorCollection.Add(fAlignComponent);
                }

                foreach (EdComponent lComponent in fContainer.Components)
                {
                    if (lComponent.IsVisible(EdCoordinateConvertor.enDrawingMode.Normal) && !ReferenceEquals(lComponent, fAlignComponent))
                    {
                        fAnchorCollection.Add(lComponent);
                    }
                }

                bool lResult = false;
                // Using |= rather than || makes every component run DoControlAnchors, even after
                // one has already reported a change.
                foreach (EdComponent lComponent in fAnchorCollection)
                {
                    lResult |= DoControlAnchors(lComponent);
                }

                // True when any component moved or resized, which makes ResolveAlign dock all
                // sides again.
                return lResult;
            }

            //------------------------------------------------------------------------------

            private bool DoControlAnchors(EdComponent aComponent)
            {
                // Repositions one component from its recorded original bounds and the parent's
                // original and current size and location, then records fresh anchor data.
                Rectangle lBounds = aComponent.Bounds;
                Rectangle lOldBounds = lBounds;

                Size lParentSize = aComponent.Parent.Bounds.Size;
                Point lParentLocation = aComponent.Parent.Bounds.Location;

                switch (aComponent.Align.TempRight)
                {
                    case enEdAlign.alAnchor:
                        switch (aComponent.Align.TempLeft)
                        {
                            case enEdAlign.alAnchor:
                                // Both horizontal sides anchored: the original total side margin
                                // is kept and the width absorbs the change. Parent 400, original
                                // bounds 20..120, parent now 500 gives a width of 500 - (400 -
                                // 100) = 200.
                                lBounds.Size = new Size(lParentSize.Width - (aComponent.OriginalParentSize.Width - (aComponent.OriginalBoundsRect.Right - aComponent.OriginalBoundsRect.Left)), lBounds.Height);
                                break;
                            case enEdAlign.alNone:
                                // Right anchored and left free: Left becomes the current parent
                                // width minus the original gap between the parent width and the
                                // original Left. Original Left 20 in 400, now 500, gives Left 120.
                                lBounds.Offset(lParentSize.Width - (aComponent.OriginalParentSize.Width - aComponent.OriginalBoundsRect.Left) - lBounds.Left, 0);
                                break;
                        }
                        break;
                    case enEdAlign.alNone:
                        // Both sides free: the component is shifted only when the parent's last
                        // change moved its left edge and resized its width together. The shift is
                        // the parent's recorded X minus its current X, so a parent going from X 50
                        // to 30 moves the component 20 right.
                        if ((aComponent.Align.TempLeft == enEdAlign.alNone) && 
                            ((aComponent.Parent.LastBoundsChange & (EdComponent.enBoundsChange.LeftMove | EdComponent.enBoundsChange.WidthResize)) == 
                             (EdComponent.enBoundsChange.LeftMove | EdComponent.enBoundsChange.WidthResize)))
                        {
                            lBounds.Offset(aComponent.OriginalParentLocation.X - lParentLocation.X, 0);
                        }
                        break;
                }

                // The vertical axis follows the same three cases, using Top, Bottom, height,
                // TopMove and HeightResize.
                switch (aComponent.Align.TempBottom)
                {
                    case enEdAlign.alAnchor:
                        switch (aComponent.Align.TempTop)
                        {
                            case enEdAlign.alAnchor:
                                lBounds.Size = new Size(lBounds.Width, lParentSize.Height - (aComponent.OriginalParentSize.Height - (aComponent.OriginalBoundsRect.Bottom - aComponent.OriginalBoundsRect.Top)));
                                break;
                            case enEdAlign.alNone:
                                lBounds.Offset(0, lParentSize.Height - (aComponent.OriginalParentSize.Height - aComponent.OriginalBoundsRect.Top) - lBounds.Top);
                                break;
                        }
                        break;
                    case enEdAlign.alNone:
                        if ((aComponent.Align.TempTop == enEdAlign.alNone) && 
                            ((aComponent.Parent.LastBoundsChange & (EdComponent.enBoundsChange.TopMove | EdComponent.enBoundsChange.HeightResize)) == 
                             (EdComponent.enBoundsChange.TopMove | EdComponent.enBoundsChange.HeightResize)))
                        {
                            lBounds.Offset(0, aComponent.OriginalParentLocation.Y - lParentLocation.Y);
                        }
                        break;
                }

                // The Bounds setter is reached only when the anchor rules changed something.
                bool lResult = !lOldBounds.Equals(lBounds);
                if (lResult)
                {
                    aComponent.Bounds = lBounds;
                }

                // Called whether or not the bounds changed.
                aComponent.UpdateAnchorData();
                return lResult;
            }

            //------------------------------------------------------------------------------

            public void ResolveAlign()
            {
                // The order matters: sticks first, so docks and anchors see stuck edges in place;
                // docking of all six sides repeated until no anchor moves anything; then sticks
                // again, because docking and anchoring may have moved the references.
                if (StartAlign())
                {
                    DoAlignSticks();

                    // Nothing inside the loop itself bounds the repetition; it ends only when a
                    // DoAlignAnchors call changes no bounds.
                    do
                    {
                        DoAlignSide(enAlignSide.Left);
                        DoAlignSide(enAlignSide.Right);
                        DoAlignSide(enAlignSide.Top);
                        DoAlignSide(enAlignSide.Bottom);
                        DoAlignSide(enAlignSide.HorizontalCenter);
                        DoAlignSide(enAlignSide.VerticalCenter);
                    }
                    while (DoAlignAnchors());

                    DoAlignSticks();
                }
            }
        }

        //------------------------------------------------------------------------------

        private bool AlignEnabled()
        {
            // Walks up through Parent. A nonzero count on this container or any ancestor disables
            // alignment: a child with count 0 under a parent with count 1 yields false.
            bool lResult = true;
            EdContainer lCon = this;

            while (lResult && (lCon != null))
            {
                if (lCon.fAlignDisabledCount != 0)
                {
                    lResult = false;
                }
                else
                {
                    lCon = lCon.Parent;
                }
            }

            return lResult;
        }

        //------------------------------------------------------------------------------

        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times"), SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void AlignComponents(EdComponent aAlignComponent)
        {
            // A blocked request is only remembered in fNeedsAlign and carried out later by
            // EnableAlign.
            if (!AlignEnabled())
            {
                fNeedsAlign = true;
            }
            else
            {
                // Keeping the count raised during the pass means any alignment request reaching
                // this container or a descendant meanwhile only sets fNeedsAlign and is replayed
                // when the count returns to zero.
                DisableAlign();
                try
                {
                    AlignResolver lAlignResolver = new AlignResolver(this, aAlignComponent);
                    lAlignResolver.ResolveAlign();
                    // Cleared after the pass, so a request this container raised against itself
                    // during the pass does not trigger another one. If ResolveAlign throws, the
                    // flag keeps its old value.
                    fNeedsAlign = false;
                }
                finally
                {
                    EnableAlign();
                }
            }
        }

        //------------------------------------------------------------------------------

        public void ReAlign()
        {
            // Realigns with no component given priority.
            AlignComponents(null);
        }

        //------------------------------------------------------------------------------

        public void DisableAlign()
        {
            fAlignDisabledCount++;
        }

        //------------------------------------------------------------------------------

        public void EnableAlign()
        {
            // Only the decrement that reaches exactly zero triggers the replay.
            fAlignDisabledCount--;
            if (fAlignDisabledCount == 0)
            {
                // EnumComponents visits this container too, so its own deferred request is
                // replayed along with those of nested containers. Containers still holding their
                // own nonzero count are skipped, and ReAlign checks the ancestors again through
                // AlignEnabled.
                EnumComponents(delegate(EdComponent aComponent)
                {
                    if (aComponent is EdContainer)
                    {
                        EdContainer lCon = (EdContainer)aComponent;
                        if (lCon.fNeedsAlign && (lCon.fAlignDisabledCount == 0))
                        {
                            lCon.ReAlign();
                        }
                    }
                });   
            }
	    }

        //------------------------------------------------------------------------------

        protected override void AfterBoundsChanged(enBoundsChange aBoundsChange)
        {
            base.AfterBoundsChanged(aBoundsChange);

            // Every bounds change of the container re-lays out its children, or defers that while
            // alignment is disabled.
            ReAlign();
        }

        //------------------------------------------------------------------------------

        public override void SetWidthWithoutAlign(int aNewWidth)
        {
            // The children are not realigned here; instead each direct child's UpdateAnchorData is
            // called after the new width is set.
            base.SetWidthWithoutAlign(aNewWidth);

            foreach (EdComponent lComponent in Components)
            {
                lComponent.UpdateAnchorData();
            }
        }

        //------------------------------------------------------------------------------

        public void AddComponent(EdComponent aComponent)
        {
            // No duplicate check: adding the same component twice gives two entries in Components.
            Components.Add(aComponent);
            aComponent.Parent = this;
        }

        //------------------------------------------------------------------------------

        public delegate void EnumComponent(EdComponent aComponent);

        //------------------------------------------------------------------------------

        public void EnumComponents(EnumComponent aDelegate)
        {
            // Pre-order walk. The callback gets the container itself first; nested containers are
            // reached through their own EnumComponents, which calls the callback on them, so each
            // component in the tree is visited once.
            aDelegate(this);
            foreach (EdComponent lComponent in Components)
            {
                if (lComponent is EdContainer)
                {
                    (lComponent as EdContainer).EnumComponents(aDelegate);
                }
                else
                {
                    aDelegate(lComponent);
                }
            }
        }

        //------------------------------------------------------------------------------

        public EdComponent ComponentByID(string aComponentID)
        {
            // Returns the first direct child whose ID compares equal as a string, or null. Sticks
            // can therefore only refer to siblings.
            foreach (EdComponent lComponent in Components)
            {
                if (lComponent.ID == aComponentID)
                {
                    return lComponent;
                }
            }

            return null;
        }

        //------------------------------------------------------------------------------

        public void ComponentsAtPoint(Point aWhereMM, Collection<EdComponent> aComponents)
        {
            Point lWhere;

            // Appends to the caller's collection without clearing it. Each child is tested against
            // the point after NormalizePoint, and a container is listed before the hits inside it.
            foreach (EdComponent lComponent in Components)
            {
                lWhere = lComponent.NormalizePoint(aWhereMM);
                if (lComponent.Bounds.Contains(lWhere))
                {
                    aComponents.Add(lComponent);
                }

                // Nested containers are searched whether or not the point fell inside their own
                // bounds.
                if (lComponent is EdContainer)
                {
                    (lComponent as EdContainer).ComponentsAtPoint(aWhereMM, aComponents);
                }
            }
        }

        //------------------------------------------------------------------------------

        public void SetIndex(EdComponent aEdComponent, int aIndex)
        {
            // Nothing happens for an unknown component, the same index, or a target outside
            // 0..Count-1.
            int lIndex = Components.IndexOf(aEdComponent);
            if ((lIndex == -1) || (aIndex == lIndex) || (aIndex < 0) || (aIndex > Components.Count - 1))
            {
                return;
            }

            // Removing first and then inserting at the target yields the final position: moving A
            // to 2 in A, B, C gives B, C, A. The range check before removal keeps the insert index
            // valid.
            Components.RemoveAt(lIndex);
            Components.Insert(aIndex, aEdComponent);
        }

        //------------------------------------------------------------------------------

        public void GenerateWPFControls(FrameworkElement aWPFContainer, IMultipageContext aMultipageHelper)
        {
            // Every descendant is generated into the same aWPFContainer, so the WPF output is flat
            // rather than nested. The container is passed through an as-cast, which yields null
            // when it is not an IAddChild.
            foreach (EdComponent lComponent in Components)
            {
                lComponent.GenerateWPFControl(aWPFContainer as IAddChild, aMultipageHelper);
                if (lComponent is EdContainer)
                {
                    (lComponent as EdContainer).GenerateWPFControls(aWPFContainer, aMultipageHelper);
                }
            }
        }

        /// <summary>
        /// Clears the flag on this container and on every descendant, recursing into nested
        /// containers.
        /// </summary>
        public void ResetBoundsChanged()
        {
            BoundsChanged = false;
            foreach (EdComponent lComponent in Components)
            {
                lComponent.BoundsChanged = false;
                if (lComponent is EdContainer)
                {
                    (lComponent as EdContainer).ResetBoundsChanged();
                }
            }
        }

        /// <summary>
        /// Collects through EnumComponents, so the container itself is included when its own flag
        /// is set.
        /// </summary>
        public Collection<EdComponent> GetBoundsChangedComponents()
        {
            Collection<EdComponent> lCollection = new Collection<EdComponent>();
            EnumComponents(delegate(EdComponent aComponent) { if (aComponent.BoundsChanged) { lCollection.Add(aComponent); } });
            return lCollection;
        }
    }
}
