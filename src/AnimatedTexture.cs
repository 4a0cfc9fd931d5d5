/*
 * Steps a material's texture offset through a grid sprite sheet, picking each frame from elapsed
 * time rather than from a count of Updates.
 */
using UnityEngine;

public class AnimatedTexture : MonoBehaviour {

	public int m_colCount = 1;
	public int m_rowCount = 1;
	public int m_length = 1;
	public float m_time = 1f;
	public bool m_playWhenStartup = true;
	public bool m_isLoop = false;

	int m_totalCells;
	int m_curIndex;
	int m_curCell;
	bool m_isPlaying;
	float m_timePerFrame;
	float m_startTime;
	
	void Awake()
	{
		m_totalCells = m_colCount * m_rowCount;
		// Float division: m_time 1 and m_length 10 give 0.1 seconds per frame.
		m_timePerFrame = m_time / m_length;
		if(m_playWhenStartup)
		{
			Play();
		}
	}
	
	void Update()
	{
		if(m_isPlaying)
		{
			float pastTime = Time.time - m_startTime;
			int pastFrameIndex = (int)(pastTime/m_timePerFrame);
			if(m_curCell != pastFrameIndex)
			{
				m_curCell = pastFrameIndex;
				UpdateFrame();
			}
		}
	}

	void UpdateFrame()
	{
		// Past the last frame it returns to cell 0, restarts the timer and stops unless m_isLoop
		// is set. Cells wrap by m_totalCells, so m_length may exceed the grid.
		if(m_curCell >= m_length)
		{
			m_isPlaying = m_isLoop;
			m_startTime = Time.time;
			m_curCell = 0;
			m_curIndex = 0;
		}
		else
		{
			m_curIndex = m_curCell%m_totalCells;
		}
		
		Vector2 size = new Vector2(1.0f / m_colCount,1.0f / m_rowCount);
		// V is measured from the bottom of the sheet, so row 0, the top row, offsets by 1.0 less one row.
		Vector2 offset = new Vector2((m_curIndex % m_colCount) * size.x, 1.0f - (m_curIndex/m_colCount + 1) * size.y);
		renderer.material.SetTextureOffset ("_MainTex", offset );
	}

	public void Play()
	{
		if(!m_isPlaying)
		{
			m_curIndex = 0;
			m_curCell = 0;
			m_isPlaying = true;
			m_startTime = Time.time;
			UpdateFrame();
		}
	}
}
