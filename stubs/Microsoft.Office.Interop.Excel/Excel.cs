// Stand-in for Microsoft.Office.Interop.Excel, which needs Excel itself: the members the program's
// exports call, over ClosedXML. The cells it is given become a real .xlsx: SaveCopyAs writes one,
// and showing the application (Visible = true) saves the workbook to a temporary file and opens it
// with the program the system has for .xlsx files.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPageOrientation
    {
        xlPortrait = 1,
        xlLandscape = 2
    }

    public class Application
    {
        private bool visible;

        public Workbooks Workbooks { get; } = new Workbooks();

        public Workbook ActiveWorkbook => Workbooks.Active;

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (!value || ActiveWorkbook == null) return;
                string file = Path.Combine(Path.GetTempPath(), ActiveWorkbook.ActiveSheet.Name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx");
                ActiveWorkbook.SaveCopyAs(file);
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
        }

        /// <summary>
        /// Ends the application; the stand-in runs no process of its own, so nothing is left to end.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        internal Workbook Active => workbooks.Count == 0 ? null : workbooks[workbooks.Count - 1];

        /// <summary>
        /// A new workbook with one sheet; the template argument is not used.
        /// </summary>
        public Workbook Add(object template = null)
        {
            var workbook = new Workbook();
            workbooks.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        internal readonly XLWorkbook Book = new XLWorkbook();

        public Workbook()
        {
            Sheets = new Sheets(this);
            Sheets.Add();
        }

        public Sheets Sheets { get; }

        public dynamic ActiveSheet => Sheets[1];

        public void SaveCopyAs(string filename)
        {
            using var stream = File.Create(filename);
            Book.SaveAs(stream);
        }
    }

    public class Sheets
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>
        /// Sheets are numbered from 1.
        /// </summary>
        public object this[object index] => sheets[Convert.ToInt32(index) - 1];

        internal Worksheet Add()
        {
            var sheet = new Worksheet(workbook.Book.AddWorksheet("Sheet" + (sheets.Count + 1)));
            sheets.Add(sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet Sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
            Cells = new Cells(sheet);
            PageSetup = new PageSetup(sheet.PageSetup);
            Range = new RangeIndexer(sheet);
        }

        public string Name
        {
            get => Sheet.Name;
            set => Sheet.Name = value;
        }

        public Cells Cells { get; }

        public Range Columns => new Range(Sheet.RangeUsed() ?? Sheet.Range(1, 1, 1, 1));

        public PageSetup PageSetup { get; }

        public RangeIndexer Range { get; }
    }

    /// <summary>
    /// The cells of a sheet: Cells[row, column] is one cell, and assigning to it sets its value.
    /// </summary>
    public class Cells
    {
        private readonly IXLWorksheet sheet;

        internal Cells(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public dynamic this[object row, object column]
        {
            get => new Range(sheet.Range(Convert.ToInt32(row), Convert.ToInt32(column), Convert.ToInt32(row), Convert.ToInt32(column)));
            set => sheet.Cell(Convert.ToInt32(row), Convert.ToInt32(column)).Value = XLCellValue.FromObject(value);
        }
    }

    /// <summary>
    /// Range[from, to]: the block between two cells.
    /// </summary>
    public class RangeIndexer
    {
        private readonly IXLWorksheet sheet;

        internal RangeIndexer(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object from, object to] =>
            new Range(sheet.Range(((Range)from).Block.FirstCell().Address, ((Range)to).Block.LastCell().Address));
    }

    public class Range
    {
        internal readonly IXLRange Block;

        internal Range(IXLRange block)
        {
            Block = block;
        }

        public Font Font => new Font(Block.Style.Font);

        public object Columns => this;

        public object Cells => this;

        public void AutoFit()
        {
            Block.Worksheet.Columns(Block.FirstColumn().ColumnNumber(), Block.LastColumn().ColumnNumber()).AdjustToContents();
        }
    }

    public class Font
    {
        private readonly IXLFont font;

        internal Font(IXLFont font)
        {
            this.font = font;
        }

        public object Bold
        {
            get => font.Bold;
            set => font.Bold = Convert.ToBoolean(value);
        }
    }

    public class PageSetup
    {
        private readonly IXLPageSetup setup;

        internal PageSetup(IXLPageSetup setup)
        {
            this.setup = setup;
        }

        public XlPageOrientation Orientation
        {
            get => setup.PageOrientation == XLPageOrientation.Landscape ? XlPageOrientation.xlLandscape : XlPageOrientation.xlPortrait;
            set => setup.PageOrientation = value == XlPageOrientation.xlLandscape ? XLPageOrientation.Landscape : XLPageOrientation.Portrait;
        }

        /// <summary>
        /// False turns the zoom off in favour of fitting to pages.
        /// </summary>
        public object Zoom { get; set; }

        public object FitToPagesTall
        {
            get => setup.PagesTall;
            set => setup.FitToPages(setup.PagesWide, Convert.ToInt32(value));
        }

        public object FitToPagesWide
        {
            get => setup.PagesWide;
            set => setup.FitToPages(Convert.ToInt32(value), setup.PagesTall);
        }
    }
}
