/*
 * Checks the tag dictionary lookups in dcmEleStd: known, repeating-group, group-length and unknown
 * elements, the VR rules and the text form of an entry.
 */
using System;
using dcm_lib;
using Xunit;

namespace tests
{
    public class DictTests
    {
        [Fact]
        public void KnownTagsResolveWithTheirFirstVr()
        {
            dcmEleStd es = dcmEleStd.getEleStdByIGrpITag(0x0010, 0x0010);
            // vr1st is the first VR listed for the element.
            Assert.Equal(dcmEleStd.VR.PN, es.vr1st);
            Assert.Equal("Patient's Name", es.strExp);
            // 暗黙VRの画素データは OW
            Assert.Equal(dcmEleStd.VR.OW, dcmEleStd.getEleStdByIGrpITag(0x7FE0, 0x0010).vr1st);
            // The plain lookup gives null for an unlisted element, while the assured lookup gives
            // an entry with UN.
            Assert.Null(dcmEleStd.getEleStdByIGrpITag(0x0008, 0x7777));
        }

        [Fact]
        public void RepeatingGroupKeepsTheAskedGroup()
        {
            // Group 6002 falls in a repeating group; the entry returned carries the asked group,
            // not a base group.
            dcmEleStd es = dcmEleStd.getEleStdByIGrpITagAssured(0x6002, 0x3000);
            Assert.Equal(0x6002, es.iGrp);
            Assert.Equal("Overlay Data", es.strExp);
            dcmEleStd[] aes = dcmEleStd.getAEleStdByIGrp(0x6002);
            // The group's entries start at element 0x0010 and are sorted strictly ascending by
            // element.
            Assert.Equal(0x0010, aes[0].iTag);
            for (int i = 1; i < aes.Length; i++) Assert.True(aes[i - 1].iTag < aes[i].iTag);
        }

        [Theory]
        [InlineData(0x0008, 0x0000, dcmEleStd.VR.UL)]
        [InlineData(0x0009, 0x0000, dcmEleStd.VR.UL)]
        [InlineData(0x0009, 0x1001, dcmEleStd.VR.UN)]
        [InlineData(0x0008, 0x7777, dcmEleStd.VR.UN)]
        public void AssuredGivesGroupLengthAsUlAndUnknownAsUn(int iGrp, int iTag, dcmEleStd.VR vr)
        {
            Assert.Equal(vr, dcmEleStd.getEleStdByIGrpITagAssured(iGrp, iTag).vr1st);
        }

        [Fact]
        public void VrStringAndHeaderTypeRules()
        {
            Assert.False(dcmEleStd.isInvalidVrStr("PN"));
            // VR strings are case-sensitive, and unknown codes are refused.
            Assert.True(dcmEleStd.isInvalidVrStr("pn"));
            Assert.True(dcmEleStd.isInvalidVrStr("XX"));
            Assert.True(dcmEleStd.isInvalidVrType1(dcmEleStd.VR.UT));
            Assert.False(dcmEleStd.isInvalidVrType1(dcmEleStd.VR.US));
            // AT is read in 2-byte units, OV in 8-byte units.
            Assert.Equal(2, dcmEleStd.getBlockSize(dcmEleStd.VR.AT));
            Assert.Equal(8, dcmEleStd.getBlockSize(dcmEleStd.VR.OV));
        }

        [Fact]
        public void ToStringReadsBackAsTblMakerTagListLine()
        {
            string str = dcmEleStd.getEleStdByIGrpITagAssured(0x7FE0, 0x0010).ToString();
            // The text starts "(gggg,eeee)": characters 1–4 hold the group in hex, 6–9 the
            // element.
            Assert.Equal(0x7FE0, Convert.ToInt32(str.Substring(1, 4), 16));
            Assert.Equal(0x0010, Convert.ToInt32(str.Substring(6, 4), 16));
            Assert.StartsWith("(7FE0,0010)", str);
        }
    }
}
