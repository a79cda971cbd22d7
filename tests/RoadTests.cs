using System.Linq;
using RoadSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RoadTests
{
    [Fact]
    public void NewMapStartsWithStartBlockAndChainsAddedBlocks()
    {
        Cli.Reset(null);
        Cli.Run("pref MapToEdit NULL\npref MapLoad \"0\"\nscene Demo");
        Assert.Equal("Start_Road-block", RoadBuilder.selectedBlock.name);
        Cli.Run("call BuilderUI AddBlock Road_Ramp\ncall BuilderUI AddBlock Road_Curve");
        var blocks = Object.FindObjectOfType<RoadBuilder>().blocks;
        Assert.Equal(new[] { "Start_Road-block", "Road_Ramp", "Road_Curve" }, blocks.Select(b => b.name));
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i + 1, blocks[i].BlockNumber);
            Assert.Equal((i + 1).ToString(), blocks[i].bref.GetComponentInChildren<Text>().text);
            if (i > 0) Assert.True(blocks[i].transform.position == blocks[i - 1].GetEndPosition());
        }
        Assert.Same(blocks[2], RoadBuilder.selectedBlock);
    }
}
