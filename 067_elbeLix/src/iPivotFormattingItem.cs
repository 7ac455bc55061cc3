/*
 * Turns a pivot cell value into display text chosen by FormattingType. The three numbered members
 * are what protobuf serializes.
 */
using System;
using ProtoBuf;

namespace elbeLix
{
    [ProtoContract()]
    public class iPivotFormattingItem
    {
        public iPivotFormattingItem() { }

        [ProtoMember(1)]
        public EnumiPivotFormattingItemType FormattingType { get; set; }
        [ProtoMember(2)]
        public string GroupName { get; set; }
        [ProtoMember(3)]
        public string RowName { get; set; }

        public string FormatData(object data)
        {
            if (this.FormattingType == EnumiPivotFormattingItemType.Megabyte)
            {
                // The value is taken as megabytes and turned into bytes before ToPrettySize, e.g.
                // 1.5 becomes 1572864.
                long figure = Convert.ToInt64(Convert.ToDecimal(data) * 1024 * 1024);
                return Ext.ToPrettySize(figure, 0);
            }
            if (this.FormattingType == EnumiPivotFormattingItemType.Percentage)
            {
                decimal value;
                // If parsing fails, value stays 0. Dividing by 100 offsets the P format's own
                // scaling, so 12.5 shows as 12.50 percent.
                decimal.TryParse(data.ToString(), out value);
                return string.Format("{0:P2}", value / 100);
            }
            if (this.FormattingType == EnumiPivotFormattingItemType.TimeFormatting)
            {
                // The value is taken as minutes, e.g. 1500 gives "1 d. 01:00:00".
                TimeSpan ts = TimeSpan.FromMinutes(Convert.ToDouble(data));
                if (ts.TotalDays >= 1) return string.Format("{0:%d} d. {0:hh\\:mm\\:ss}", ts);
                else return string.Format("{0:hh\\:mm\\:ss}", ts);
            }
            if (this.FormattingType == EnumiPivotFormattingItemType.Stk)
            {
                return string.Format("{0:##,##}", data)+" stk";
            }
            return data.ToString();
        }
    }
}
