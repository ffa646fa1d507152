/*
 * Prints a list of nodes through one PrintDocument, giving each node one or more pages with a
 * header showing the node's name and model plus the print time, and a footer with a running page
 * number. Callers fill Nodes and then call ShowDialog, which hands Document to the dialog.
 * BeginPrint resets the counters, QueryPageSettings sets the orientation from the current node
 * before each page, and PrintPage draws the header, lets node.Print draw the body, then advances
 * the counters. A static helper draws a C1FlexGrid as a ruled table, shading header cells and
 * parameter cells whose data differs from its defaults. The lazily created font is static and
 * shared by every instance.
 */
using Common.Device;
using Common.Parameter;
using Common.Properties;
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using RalveTor.Diagnostics;
using RalveTor.Windows.Forms;

namespace Common
{
    public class PrintAssembly : IDisposable
    {
        public static Brush HeaderBrush = Brushes.LightGray;
        public static Brush ChangedBrush = Brushes.LightSkyBlue;
        public static Brush DisableBrush = Brushes.DarkGray;
        public static Brush TextBrush = Brushes.Black;

        public static int ContentsHeight = 20;
        /// <summary>
        /// Created on first use and created again after Dispose has set the field back to null.
        /// </summary>
        public static Font Font {
            get {
                if (_font == null) {
                    _font = new Font("MS UI Gothic", 8.0f);
                }
                return _font;
            }
        }
        private static Font _font = null;

        /// <summary>
        /// Walks column by column, and row by row inside each column. When width or height is
        /// shorter than the grid, its last value repeats: width {50,30} with 3 columns gives
        /// columns 50, 30 and 30, so the table is 110 wide. Returns the table's bounds.
        /// </summary>
        public static RectangleF PrintGrid(C1FlexGrid grid, Graphics g, PointF startPoint, int[] width, int[] height) {
            RectangleF area = new RectangleF();
            using (StringFormat fixedFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (StringFormat headerFormat = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center })
            using (StringFormat normalFormat = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })   //通常
            {
                float x = startPoint.X;
                float y = startPoint.Y;
                int w = 0;
                int h;

                for (int c = 0; c < grid.Cols.Count; c++) {
                    if (c < width.Length) {
                        w = width[c];
                    }

                    int t = 0;
                    y = startPoint.Y;
                    for (int r = 0; r < grid.Rows.Count; r++) {
                        // Fixed rows are centred, fixed columns are left-aligned, and all other
                        // cells are right-aligned.
                        StringFormat format = normalFormat;
                        if (r < grid.Rows.Fixed) {
                            format = fixedFormat;
                        }
                        else if (c < grid.Cols.Fixed) {
                            format = headerFormat;
                        }
                        if (r < height.Length)
                        {
                            t = height[r];
                        }

                        var rect = new RectangleF(x, y, w, t);
                        // Any cell in a fixed row or fixed column gets the header fill. Otherwise
                        // a cell is highlighted only if both its row and column allow editing, its
                        // value is an IParameterControl, and at least one of its records has Data
                        // that differs from DefaultData.
                        if (r < grid.Rows.Fixed || c < grid.Cols.Fixed) {
                            g.FillRectangle(HeaderBrush, rect);
                        }
                        else if (grid.Cols[c].AllowEditing && grid.Rows[r].AllowEditing) {
                            if (grid[r, c] is IParameterControl param) {
                                if (param.Records.Any()) {
                                    if (!param.Records.All(p => p.DefaultData.SequenceEqual(p.Data))) {
                                        g.FillRectangle(ChangedBrush, rect);
                                    }
                                }
                            }
                        }
                        // Text is drawn after the fill so the background does not cover it.
                        g.DrawString(grid.GetDataDisplay(r, c), Font, TextBrush, rect, format);
                        y += t;
                    }
                    x += w;
                }

                // The height comes from the last column's pass, and every pass covers the same
                // rows.
                area = new RectangleF(startPoint.X, startPoint.Y, x - startPoint.X, y - startPoint.Y);

                g.DrawRectangle(Pens.Black, area.Round());

                // Grid lines are drawn after all the cells, so fills do not hide them. Inner lines
                // fall at the running sums of the widths and heights, with the same rule of
                // repeating the last value.
                w = width[0];
                x = startPoint.X;
                for (int i = 1; i < grid.Cols.Count; i++) {
                    x += w;
                    g.DrawLine(Pens.Black, x, area.Top, x, area.Bottom);

                    if (i < width.Length) {
                        w = width[i];
                    }
                }
                h = height[0];
                y = startPoint.Y;
                for (int i = 1; i < grid.Rows.Count; i++) {
                    y += h;
                    g.DrawLine(Pens.Black, area.Left, y, area.Right, y);

                    if (i < height.Length) {
                        h = height[i];
                    }
                }
            }
            return area;
        }

        /// <summary>
        /// PageNo counts pages across the whole job, NodeNo is the 1-based index into Nodes, and
        /// SubNo is the page number within the current node. BeginPrint resets all three.
        /// </summary>
        public int PageNo { get; private set; } = 1;
        public int NodeNo { get; private set; } = 1;
        public int SubNo { get; private set; } = 1;
        public PrintDocument Document { get; private set; } = new PrintDocument();
        public List<INode> Nodes { get; private set; } = new List<INode>();
        public DateTime PrintTime { get; private set; } = DateTime.Now;

        public PrintAssembly() {
            Document.BeginPrint += new PrintEventHandler(Document_BeginPrint);
            Document.QueryPageSettings += new QueryPageSettingsEventHandler(Document_QueryPageSettings);
            Document.PrintPage += new PrintPageEventHandler(Document_PrintPage);
        }
        ~PrintAssembly() {
            Dispose();
        }

        public DialogResult ShowDialog(IWin32Window owner, bool showPreview) {
            DialogResult result = DialogResult.Cancel;
            using (PrintOperationDialog dialog = new PrintOperationDialog()) {
                dialog.Document = Document;
                // Only whole-document printing is offered, because the page counters assume the
                // job starts at the first node.
                dialog.AllowCurrentPage = false;
                dialog.AllowSelection = false;
                dialog.AllowSomePages = false;
                result = dialog.ShowDialog(owner);
            }
            return result;
        }

        private void Document_BeginPrint(object sender, PrintEventArgs e) {
            PageNo = 1;
            NodeNo = 1;
            SubNo = 1;
            PrintTime = DateTime.Now;
        }
        private void Document_QueryPageSettings(object sender, QueryPageSettingsEventArgs e) {
            // Runs before each page using the current NodeNo, so each node can set its own
            // orientation.
            var node = Nodes.ElementAtOrDefault(NodeNo - 1);
            if (node != null) {
                e.PageSettings.Landscape = node.Landscape;
            }
        }
        private void Document_PrintPage(object sender, PrintPageEventArgs e) {
            var node = Nodes.ElementAtOrDefault(NodeNo - 1);
            if (node == null) {
                e.HasMorePages = false;
                return;
            }

            string node_name = string.Empty;
            if (node is IDevice device) {
                node_name = string.Format("Name[{0}] - ModelName[{1}]", device.NodeName, device.Model);
            }
            else if (node is INodeParameter node_param) {
                node_name = string.Format("Name[{0}] - ModelName[{1}]", node_param.Device.NodeName, node_param.Device.Model);
            }
            using (StringFormat headerFormat = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            {
                //Headerﾍｯﾀﾞ
                Rectangle bound = e.MarginBounds;
                // The header band sits ContentsHeight + 20 above the top margin. The name is drawn
                // at its left edge and the time is right-aligned.
                Rectangle header = new Rectangle(bound.X, bound.Y - ContentsHeight - 20, bound.Width, ContentsHeight);

                e.Graphics.DrawString(node_name, Font, TextBrush, header.Location);
                e.Graphics.DrawString(string.Format("{0}", PrintTime.ToString(Resources.Print_DateTimeFormat)), Font, TextBrush, header, headerFormat);
            }
            // The node draws its body and sets HasMorePages when it needs another page.
            node.Print(e);

            //Foot
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                Rectangle bound = e.MarginBounds;
                // The footer is measured up from the physical page bottom, not from the margin.
                int y = e.PageBounds.Bottom - 40 - ContentsHeight;
                RectangleF r = new RectangleF(bound.Left, y, bound.Width, ContentsHeight);
                e.Graphics.DrawString(string.Format("- {0} -", PageNo), Font, TextBrush, r, sf);
            }
            // With two nodes where the first needs two pages: page 1 continues and SubNo becomes
            // 2, page 2 finishes and NodeNo becomes 2, page 3 finishes node 2 and NodeNo becomes
            // 3. Since 3 is greater than Nodes.Count, the job ends.
            if (!e.HasMorePages) {
                NodeNo++;
                SubNo = 1;
            }
            else {
                SubNo++;
            }
            PageNo++;
            e.HasMorePages = NodeNo <= Nodes.Count || e.HasMorePages;
        }
        /// <summary>
        /// Disposes the shared static font as well as the document. The next use of Font builds a
        /// new one.
        /// </summary>
        public void Dispose() {
            Document?.Dispose();
            Document = null;
            _font?.Dispose();
            _font = null;
            // Once disposed, the finalizer must not dispose the shared font again while a later
            // instance draws with it.
            GC.SuppressFinalize(this);
        }
    }
}
