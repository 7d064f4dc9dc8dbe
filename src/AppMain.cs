/*
 * Runs the game: Main sets up the 2D director, music, tile textures and a shader, then loops until
 * running is cleared. Each frame reads the gamepad into held and pressed flags and passes them to
 * update. Update either advances the splash screen or hands a Buttons object to the core that mode
 * selects, and render lets the same core fill a sprite list. The scene is drawn into a 400x288
 * offscreen texture, which is then stretched over the screen through BlurShader, with a random
 * shake driven by thunder. The sound players are static fields that init loads and the sound
 * helpers pick from at random.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace SelreFen {
	public partial class AppMain {
		
		
		/// <summary>
		/// Internal resolution of the offscreen pass; it matches the tile grid, since 25 tiles of
		/// 16 pixels give 400 and 18 give 288.
		/// </summary>
		public const int offscreenWidth = 400;
		public const int offscreenHeight = 288;

		/// <summary>
		/// Values for mode, which update and render switch on; MODE_QUIT makes both do nothing for
		/// that frame.
		/// </summary>
		public const int MODE_GAME = 0;
		public const int MODE_MENU = 1;
		public const int MODE_WIN = 2;
		public const int MODE_DEAD = 3;
		public const int MODE_QUIT = 4;
		
		/// <summary>
		/// Flipped by a Select press in update.
		/// </summary>
		private bool shaders = false;
		/// <summary>
		/// While true, update only counts anim and render only draws the splash logo.
		/// </summary>
		private bool showSplash = true;
		
		private int level = -1;
		private int frame = 0;
		/// <summary>
		/// Counts every update call, splash included, and is passed to each core's draw.
		/// </summary>
		private int anim = 0;
		
		private int levelWidth = 25;
		private int levelHeight = 18;
		private int tileSize = 16;

		// BACKGROUND MUSIC
		static BgmPlayer bgmPlayer = null;
        static Bgm bgm = null;
		/// <summary>
		/// When false, the screen sprite gets no jitter and the shader gets a shake of 0.
		/// </summary>
		public static bool thunderOn = true;
		
		/// <summary>
		/// Main's loop runs while this is true; clearing it from anywhere ends the loop and
		/// terminates the director.
		/// </summary>
		public static bool running = true;
		
		/// <summary>
		/// Latched by each L press; Main ORs it into the held R flag, so R can stay on without
		/// being held.
		/// </summary>
		public static bool directionToggle = false;
		
		/// <summary>
		/// Selects which core update and render dispatch to.
		/// </summary>
		public static int mode = MODE_MENU;
        
        static Random r = new Random();
        /// <summary>
        /// Shake strength. Render clamps it to 60 and counts it down by one per frame until 0, and
        /// Main and drawFrame use a quarter of it.
        /// </summary>
        public static int thunder = 100;
        
        /// <summary>
        /// Viewport size in pixels, read once in Main and used by drawFrame to stretch the
        /// offscreen image over the screen.
        /// </summary>
        private static int width, height;

		public static TextureInfo texture_info,jalsanex_logo,title_logo;
		static FrameBuffer frameBuffer;
		static Texture2D renderTexture;

		public static TextDisplay text;
		
		// FISH EYE STUFF
		static bool fishEye = false;
		
        /// <summary>
        /// Entry point. Textures and music are set up before the scene runs, and the sound players
        /// and the map are loaded by init before the first frame, because loadLevel builds the menu
        /// core from that map.
        /// </summary>
        public static void Main (string[] args)
        {
			
            // The director must exist before its GL context is used for the clear color and
            // viewport.
            Director.Initialize (500, 400);
            
            Director.Instance.GL.Context.SetClearColor(Colors.Black);
            
            // Read here so drawFrame can scale the 400x288 texture to whatever the screen is.
            AppMain.width = Director.Instance.GL.Context.GetViewport().Width;
            AppMain.height = Director.Instance.GL.Context.GetViewport().Height;
            
            // TEXT DISPLAY
            text = new TextDisplay(offscreenWidth,offscreenHeight);
            
            // BACKGROUND MUSIC SETUP
	        bgm = new Sce.PlayStation.Core.Audio.Bgm("/Application/Resources/Sounds/background.mp3");
	        // One looping player for the whole run at full volume; the sound effects get 0.3 in
	        // init.
	        bgmPlayer = bgm.CreatePlayer();
	        bgmPlayer.Volume = 1.0f;
	        bgmPlayer.Loop = true;
	        bgmPlayer.Play();

			
			Scene scene = new Scene();
			// Matches the camera to the viewport so sprite coordinates are in pixels.
			scene.Camera.SetViewFromViewport();
			
			// The 10 by 20 grid splits the texture into tiles for RawSpriteTile indices;
			// drawFullFrameSprite still draws the whole texture.
			jalsanex_logo = new TextureInfo(new Texture2D("/Application/Resources/jalsanex logo.png", false), new Vector2i(10,20));
			(jalsanex_logo.Texture).SetFilter(TextureFilterMode.Nearest);
			
			// Loaded the same way as the splash logo.
			title_logo = new TextureInfo(new Texture2D("/Application/Resources/jalsanex logo.png", false), new Vector2i(10,20));
			(title_logo.Texture).SetFilter(TextureFilterMode.Nearest);
			
			// JUST FOR FUN
			if(Input2.GamePad0.Select.Down) texture_info = new TextureInfo(new Texture2D("/Application/Resources/tiles2.png", false), new Vector2i(10,20));
			else texture_info = new TextureInfo(new Texture2D("/Application/Resources/tiles.png", false), new Vector2i(10,20));
			(texture_info.Texture).SetFilter(TextureFilterMode.Nearest);
			
			// The second argument leaves the loop to Main, which calls Update and Render itself
			// twice per frame, once per pass.
			Director.Instance.RunWithScene(scene, true);
			
			// Shared by every frame's screen sprite; its shake uniform is reset each frame before
			// drawing.
			BlurShader shader = new BlurShader();
			
			AppMain main = new AppMain();
            main.init();
			
			main.loadLevel(0);
			
            // Each pass builds the scene from scratch: the sprite pass into the offscreen texture,
            // then one full-screen sprite to the real screen.
            while (running) {
                // Start of the frame, used at the end to hold each frame to at least 30 ms.
                int startTime = Environment.TickCount;
                // Polls system events so the gamepad state read below is current.
                SystemEvents.CheckEvents();
                
                
                // clear old sprites
                scene.RemoveAllChildren(true);

                // Uses Press rather than Down so holding L toggles only once.
                if(Input2.GamePad0.L.Press)
                	directionToggle = !directionToggle;
                	
                // Arguments follow update's order: held flags first, then pressed flags. The stick
                // counts as a direction past half deflection, so 0.6 left is Left held.
                main.update( 
                 Input2.GamePad0.Select.Down,
                 (Input2.GamePad0.Up.Down || Input2.GamePad0.AnalogLeft.Y < -0.5) ,
                 (Input2.GamePad0.Down.Down || Input2.GamePad0.AnalogLeft.Y > 0.5) ,
                 (Input2.GamePad0.Left.Down || Input2.GamePad0.AnalogLeft.X < -0.5) ,
                 (Input2.GamePad0.Right.Down || Input2.GamePad0.AnalogLeft.X > 0.5) , 
                 Input2.GamePad0.Square.Down,
                 Input2.GamePad0.Circle.Down,
                 Input2.GamePad0.Triangle.Down,
                 Input2.GamePad0.Cross.Down,
                 // right trigger
                 (Input2.GamePad0.R.Down || directionToggle),
                 Input2.GamePad0.Select.Press,
                 Input2.GamePad0.Up.Press,
                 Input2.GamePad0.Down.Press,
                 Input2.GamePad0.Left.Press,
                 Input2.GamePad0.Right.Press,
                 Input2.GamePad0.Square.Press,
                 Input2.GamePad0.Circle.Press,
                 Input2.GamePad0.Triangle.Press,
                 Input2.GamePad0.Cross.Press);            
                 
                
                // SPRITE STUFF
                RawSpriteTileList sprites = new RawSpriteTileList(AppMain.texture_info);
                
                // Render runs after update so the cores draw the state they just changed.
                main.render(scene,sprites);
                // The sprite list is the only child during the first pass.
                scene.AddChild(sprites,0);
                
                
                
                // draw to an offscreen surface
                if(frameBuffer != null) frameBuffer.Dispose();
                // The color target is a renderable RGBA texture at the internal 400x288 size.
                frameBuffer = new FrameBuffer();
                
                renderTexture = new Texture2D(offscreenWidth, offscreenHeight, false, PixelFormat.Rgba, PixelBufferOption.Renderable);
                frameBuffer.SetColorTarget(renderTexture, 0);
                // No depth target; the 2D sprites are drawn in child order.
                frameBuffer.SetDepthTarget(null);
                // The following Update and Render draw into the offscreen texture, not the screen.
                Director.Instance.GL.Context.SetFrameBuffer(frameBuffer);
                Director.Instance.Update();
                // First pass: the game sprites land in renderTexture.
                Director.Instance.Render();
                
                
                // set up the real screen for output
                Director.Instance.GL.Context.SetFrameBuffer(Director.Instance.GL.Context.Screen);
                // Drops the game sprites so the second pass draws only the full-screen sprite.
                scene.RemoveAllChildren(true);
                
                // put the offscreen texture on a sprite and send it the screen
                TextureInfo ti = new TextureInfo(renderTexture);
                // Nearest filtering keeps tile pixels hard-edged when 400x288 is scaled up, and
                // clamping stops the edges sampling the opposite side.
                ti.Texture.SetFilter(TextureFilterMode.Nearest);
                ti.Texture.SetWrap(TextureWrapMode.ClampToEdge);
                
                
                // Integer division: thunder 59 gives a shake of 14.
                if(thunderOn) {
                	shader.SetShake(thunder/4);
    	        } else {
    	        	shader.SetShake(0.0f);
    	        }
    	        // Adds the screen sprite, which uses renderTexture through the shader.
    	        drawFrame(scene, ti, shader);
    	        
                Director.Instance.Update();
                // Second pass: draws the offscreen image onto the screen.
                Director.Instance.Render();
                ti.Dispose();
                ti = null;
                
                // need these so performance is same in debug & release
                Director.Instance.GL.Context.SwapBuffers();
                // Finishes the director's frame after the swap.
                Director.Instance.PostSwap();
                
                // limit framerate
                int ms = 30;
                // TickCount is in milliseconds; if update and render took 12 ms, the loop sleeps
                // about 18 ms more, giving at most about 33 frames a second.
                int diff = Environment.TickCount - startTime;
                while(diff < ms) {
                	System.Threading.Thread.Sleep(1); 
                	diff = Environment.TickCount - startTime;
                }
                
            }
			// Reached only after running is cleared.
			Director.Terminate();
			System.Console.WriteLine("SELREFEN OUT!");
		}
			
		

        /// draw to screen
        private static void drawFrame(Scene scene, TextureInfo tex, SpriteRenderer.ISpriteShader shader)
        {
        	// Draws the offscreen texture over the whole screen, with optional jitter.
        	SpriteUV sprite = new SpriteUV();
        	sprite.TextureInfo = tex;
            
            // The quad runs from 0 down to -height, and the position below adds height, so the
            // image spans the screen from top to bottom drawn upside down.
            sprite.Quad = new TRS(new Bounds2(new Vector2(0.0f, 0.0f), new Vector2(width, -height)));
            // With thunder 59, each axis gets a random offset of 0 to 13 pixels; below 4,
            // thunder/4 is 0 and Next(0) returns 0, so there is no jitter.
            if(thunderOn) sprite.Position = new Vector2(r.Next(thunder/4), height + r.Next(thunder/4));
            else sprite.Position = new Vector2(0.0f, height);
            scene.AddChild(sprite);
            sprite.Shader = shader;
        }

        /// <summary>
        /// Stretches a whole texture over the 400x288 offscreen area, used for the splash logo.
        /// </summary>
        public static void drawFullFrameSprite(Scene scene, TextureInfo tex)
        {
        	SpriteUV sprite = new SpriteUV();
        	sprite.TextureInfo = tex;
            sprite.Quad = new TRS(new Bounds2(new Vector2(0.0f, 0.0f), new Vector2(offscreenWidth, offscreenHeight)));
            scene.AddChild(sprite);
        }
		
		/// <summary>
		/// Resets the level number and frame counter and replaces the menu, score and win cores.
		/// The menu core is built from the map that init opens, so init must run before this.
		/// </summary>
		private void loadLevel(int level) {
			
			this.level = level;
			
			frame = 0;
			
			// LOAD STUFF
			mcore = new MenuCore(other);
			score = new ScoreCore();
			wcore = new WinCore();
		}
		
		/// <summary>
		/// Picks one of six shot players uniformly. The null-conditional call skips any player left
		/// null when audio loading in init stopped early.
		/// </summary>
		public static void soundFire() {
			switch(r.Next(6)) {
				case 0: shoot1?.Play(); break;
				case 1: shoot2?.Play(); break;
				case 2: shoot3?.Play(); break;
				case 3: shoot4?.Play(); break;
				case 4: shoot5?.Play(); break;
				case 5: shoot6?.Play(); break;
			}	
		}
		
		/// <summary>
		/// Same as soundFire over eight explosion players.
		/// </summary>
		public static void soundExplode() {
			switch(r.Next(8)) {
				case 0: expl1?.Play(); break;
				case 1: expl2?.Play(); break;
				case 2: expl3?.Play(); break;
				case 3: expl4?.Play(); break;
				case 4: expl5?.Play(); break;
				case 5: expl6?.Play(); break;
				case 6: expl7?.Play(); break;
				case 7: expl8?.Play(); break;
			}	
		}
		
		/// <summary>
		/// Picks one of eight players, but plays it only if it is not already playing, so rapid
		/// spawns do not restart the same clip.
		/// </summary>
		public static void soundSpawn() {
			switch(r.Next(8)) {
				case 0: if(pip1 != null && pip1.Status != SoundStatus.Playing) pip1.Play(); break;
				case 1: if(pip2 != null && pip2.Status != SoundStatus.Playing) pip2.Play(); break;
				case 2: if(pip3 != null && pip3.Status != SoundStatus.Playing) pip3.Play(); break;
				case 3: if(pip4 != null && pip4.Status != SoundStatus.Playing) pip4.Play(); break;
				case 4: if(pip5 != null && pip5.Status != SoundStatus.Playing) pip5.Play(); break;
				case 5: if(pip6 != null && pip6.Status != SoundStatus.Playing) pip6.Play(); break;
				case 6: if(pip7 != null && pip7.Status != SoundStatus.Playing) pip7.Play(); break;
				case 7: if(pip8 != null && pip8.Status != SoundStatus.Playing) pip8.Play(); break;
			}
			
		}
		
		/// <summary>
		/// Map opened by init and handed to each new MenuCore.
		/// </summary>
		TiledMax.Map other;
		
		public static SoundPlayer oggStream;
		/// <summary>
		/// Loaded in init; any player after the first failed load stays null.
		/// </summary>
		public static SoundPlayer bounce1, bounce2, beepdown, beepmiddle, beepup, errorwobble, errorwobble2;
		public static SoundPlayer expl1, expl2, expl3, expl4, expl5, expl6, expl7, expl8;
		public static SoundPlayer pip1, pip3, pip4, pip5, pip6, pip7, pip8, pip9, pip2;
		public static SoundPlayer shoot1, shoot2, shoot3, shoot4, shoot5, shoot6;
		public static SoundPlayer smoothdownup, teleport, teleport2, tweet, tweet2, wobbledownup;
		
		/// <summary>
		/// Read by update and render in MODE_GAME.
		/// </summary>
		public static GameCore gcore;
		public static MenuCore mcore;
		public static ScoreCore score;
		public static WinCore wcore;
		
		/// <summary>
		/// Opens the map, loads every sound effect at volume 0.3 and builds the first set of cores.
		/// </summary>
		public void init() {
			other = TiledMax.Map.Open("/Application/Resources/Maps/other.tmx");
		
			// Assignments run in order, so a failed load leaves that field and every later one
			// null and skips all the volume settings; the message is the only sign.
			try {
				bounce1 = (new Sound("/Application/Resources/Sounds/bounce1.wav")).CreatePlayer();
				bounce2 = (new Sound("/Application/Resources/Sounds/bounce2.wav")).CreatePlayer();
				beepdown = (new Sound("/Application/Resources/Sounds/beepdown.wav")).CreatePlayer();
				beepmiddle = (new Sound("/Application/Resources/Sounds/beepmiddle.wav")).CreatePlayer();
				beepup = (new Sound("/Application/Resources/Sounds/beepup.wav")).CreatePlayer();
				errorwobble = (new Sound("/Application/Resources/Sounds/errorwobble.wav")).CreatePlayer();
				errorwobble2 = (new Sound("/Application/Resources/Sounds/errorwobble2.wav")).CreatePlayer();
				expl1 = (new Sound("/Application/Resources/Sounds/expl1.wav")).CreatePlayer();
				expl2 = (new Sound("/Application/Resources/Sounds/expl2.wav")).CreatePlayer();
				expl3 = (new Sound("/Application/Resources/Sounds/expl3.wav")).CreatePlayer();
				expl4 = (new Sound("/Application/Resources/Sounds/expl4.wav")).CreatePlayer();
				expl5 = (new Sound("/Application/Resources/Sounds/expl5.wav")).CreatePlayer();
				expl6 = (new Sound("/Application/Resources/Sounds/expl6.wav")).CreatePlayer();
				expl7 = (new Sound("/Application/Resources/Sounds/expl7.wav")).CreatePlayer();
				expl8 = (new Sound("/Application/Resources/Sounds/expl8.wav")).CreatePlayer();
				pip1 = (new Sound("/Application/Resources/Sounds/pip1.wav")).CreatePlayer();
				pip3 = (new Sound("/Application/Resources/Sounds/pip3.wav")).CreatePlayer();
				pip4 = (new Sound("/Application/Resources/Sounds/pip4.wav")).CreatePlayer();
				pip5 = (new Sound("/Application/Resources/Sounds/pip5.wav")).CreatePlayer();
				pip6 = (new Sound("/Application/Resources/Sounds/pip6.wav")).CreatePlayer();
				pip7 = (new Sound("/Application/Resources/Sounds/pip7.wav")).CreatePlayer();
				pip8 = (new Sound("/Application/Resources/Sounds/pip8.wav")).CreatePlayer();
				pip9 = (new Sound("/Application/Resources/Sounds/pip9.wav")).CreatePlayer();
				pip2 = (new Sound("/Application/Resources/Sounds/pip2.wav")).CreatePlayer();
				shoot1 = (new Sound("/Application/Resources/Sounds/shoot1.wav")).CreatePlayer();
				shoot2 = (new Sound("/Application/Resources/Sounds/shoot2.wav")).CreatePlayer();
				shoot3 = (new Sound("/Application/Resources/Sounds/shoot3.wav")).CreatePlayer();
				shoot4 = (new Sound("/Application/Resources/Sounds/shoot4.wav")).CreatePlayer();
				shoot5 = (new Sound("/Application/Resources/Sounds/shoot5.wav")).CreatePlayer();
				shoot6 = (new Sound("/Application/Resources/Sounds/shoot6.wav")).CreatePlayer();
				smoothdownup = (new Sound("/Application/Resources/Sounds/smoothdownup.wav")).CreatePlayer();
				teleport = (new Sound("/Application/Resources/Sounds/teleport.wav")).CreatePlayer();
				teleport2 = (new Sound("/Application/Resources/Sounds/teleport2.wav")).CreatePlayer();
				tweet = (new Sound("/Application/Resources/Sounds/tweet.wav")).CreatePlayer();
				tweet2 = (new Sound("/Application/Resources/Sounds/tweet2.wav")).CreatePlayer();
				wobbledownup = (new Sound("/Application/Resources/Sounds/wobbledownup.wav")).CreatePlayer();
				
				// Applied to every effect player so they sit under the music, which plays at 1.0.
				float volume = 0.3f;
				
				bounce1.Volume = volume;
				bounce2.Volume = volume;
				beepdown.Volume = volume;
				beepmiddle.Volume = volume;
				beepup.Volume = volume;
				errorwobble.Volume = volume;
				errorwobble2.Volume = volume;
				expl1.Volume = volume;
				expl2.Volume = volume;
				expl3.Volume = volume;
				expl4.Volume = volume;
				expl5.Volume = volume;
				expl6.Volume = volume;
				expl7.Volume = volume;
				expl8.Volume = volume;
				pip1.Volume = volume;
				pip3.Volume = volume;
				pip4.Volume = volume;
				pip5.Volume = volume;
				pip6.Volume = volume;
				pip7.Volume = volume;
				pip8.Volume = volume;
				pip9.Volume = volume;
				pip2.Volume = volume;
				shoot1.Volume = volume;
				shoot2.Volume = volume;
				shoot3.Volume = volume;
				shoot4.Volume = volume;
				shoot5.Volume = volume;
				shoot6.Volume = volume;
				smoothdownup.Volume = volume;
				teleport.Volume = volume;
				teleport2.Volume = volume;
				tweet.Volume = volume;
				tweet2.Volume = volume;
				wobbledownup.Volume = volume;
			} catch (Exception) {
				System.Console.WriteLine("AUDIO NOT LOADED WELL");
			}
			
			// Runs last so MenuCore gets the map opened above.
			loadLevel(0);
		}
		
		
		/// <summary>
		/// Takes held flags (names ending in h) and pressed-this-frame flags (names ending in p)
		/// and packs them into one Buttons object for the active core.
		/// </summary>
		public void update(bool selecth,bool uph, bool downh, bool lefth, bool righth, bool squareh, bool circleh, bool triangleh, bool crossh, bool rh, bool selectp,bool upp, bool downp, bool leftp, bool rightp, bool squarep, bool circlep, bool trianglep, bool crossp) {
			// read input and update game
			Buttons buttons = new Buttons();
			buttons.selectp = selectp;
			buttons.upp = upp;
			buttons.downp = downp;
			buttons.leftp = leftp;
			buttons.rightp = rightp;
			buttons.squarep = squarep;
			buttons.circlep = circlep;
			buttons.trianglep = trianglep;
			buttons.crossp = crossp;
			buttons.rh = rh;
			buttons.selecth = selecth;
			buttons.uph = uph;
			buttons.downh = downh;
			buttons.lefth = lefth;
			buttons.righth = righth;
			buttons.squareh = squareh;
			buttons.circleh = circleh;
			buttons.triangleh = triangleh;
			buttons.crossh = crossh;
			
			
			// Counts during the splash too, which is what times the splash out.
			anim++;
			
			if(selectp) 
				shaders = !shaders;
			
			// The splash ends on a Cross press or once anim passes 100, about 3 seconds at 30 ms
			// per frame; until then no core sees input.
			if(showSplash) {
				if(crossp || anim > 100) {
					showSplash = false;
				}
			} else {
				// Counts only after the splash and is reset to 0 by loadLevel.
				frame++;
				
				switch(mode) {
					case MODE_GAME:
						gcore.update(buttons);
					break;
					case MODE_MENU:
						mcore.update(buttons);
					break;
					case MODE_WIN:
						wcore.update(buttons);
					break;
					case MODE_DEAD:
						score.update(buttons);
					break;
					case MODE_QUIT:
					break;
				}
			}
			
		}
		
		/// <summary>
		/// Adds one 16x16 tile at screen pixel (x, y), with y counted down from the top of the
		/// 288-high offscreen image. Tile (sx, sy) is counted from the top-left of the sheet.
		/// </summary>
		public static void drawSprite(int x, int y, int sx, int sy, RawSpriteTileList scene) {
			// The sheet is cut into 20 rows counted from the bottom, so 19 - sy counts from the
			// top: sy 0 becomes row 19.
			Vector2i index = new Vector2i(sx,(19-sy));
			
			// The bounds flip y: for y 0 the tile spans 272 to 288, the top row of the offscreen
			// image.
			RawSpriteTile sprite = new RawSpriteTile(
				new TRS(new Bounds2(new Vector2(x,272-y), new Vector2(x+16,offscreenHeight-y))),
				index, false, false
				);
			scene.Sprites.Add(sprite);
		}
		
		/// <summary>
		/// Called once per frame after update; it also decays thunder, so the shake fades once per
		/// frame whatever the mode.
		/// </summary>
		public void render(Scene scene, RawSpriteTileList sprites) {
			
			// With thunder set to 100, it is clamped to 60 and then drops to 59 in the same call.
			if(thunder > 60) thunder = 60;
			if(thunder > 0) thunder--;
			
			if(showSplash) {
				drawFullFrameSprite(scene, jalsanex_logo);
			} else {
			
			switch(mode) {
					case MODE_GAME:
						gcore.draw(anim,levelWidth, levelHeight, tileSize, scene, sprites);
					break;
					case MODE_MENU:
						mcore.draw(anim,levelWidth, levelHeight, tileSize, scene, sprites);
					break;
					case MODE_WIN:
						wcore.draw(anim,levelWidth, levelHeight, tileSize, scene, sprites);
					break;
					case MODE_DEAD:
						score.draw(anim,levelWidth, levelHeight, tileSize, scene, sprites);
					break;
					case MODE_QUIT:
					break;
				}
			}
		}
	
		/// <summary>
		/// Sprite shader for the screen pass. It binds five uniforms by index and gives them
		/// defaults so the program can draw before any setter is called.
		/// </summary>
		public class BlurShader : SpriteRenderer.ISpriteShader, IDisposable
		{
	    	public ShaderProgram m_shader_program;

			/// <summary>
			/// Constructs and initializes a new instance of the <c>BlurShader</c> class type.
			/// </summary>
			public BlurShader ()
			{
				// The uniform indices bound below are the ones the setters use, so the two must
				// stay in step.
				m_shader_program = new ShaderProgram("/Application/shaders/sprite.cgx");
				
				// Sprite Shader
				m_shader_program.SetUniformBinding (0, "MVP");
				m_shader_program.SetUniformBinding (1, "Color");
				m_shader_program.SetUniformBinding (2, "UVTransform");
				// New Uniforms
				m_shader_program.SetUniformBinding (3, "Shake"); 
				m_shader_program.SetUniformBinding (4, "Fish"); 
				
				// The vertex attribute is bound by name at slot 0.
				m_shader_program.SetAttributeBinding (0,  "vin_data");

				// Defaults: identity transform, white tint, a vertically flipped UV transform and
				// Fish 0.
				Matrix4 matrixF = Matrix4.Identity;
				SetMVP (ref matrixF);
				SetColor (ref Colors.White);
				SetUVTransform(ref Sce.PlayStation.HighLevel.GameEngine2D.Base.Math.UV_TransformFlipV);
				SetFish (0);
				
			}
	        
			/// <summary>
			/// Releases the shader program and skips finalization.
			/// </summary>
			public void Dispose ()
			{
				Dispose (true);
				System.GC.SuppressFinalize (this);
			}

			/// <summary>
			/// Only the managed path does work; the shader program is disposed and set to null.
			/// </summary>
			protected virtual void Dispose (bool disposing)
			{
				if (disposing) {
					Common.DisposeAndNullify (ref m_shader_program);
				}
			}
			#region Uniforms

			/// <summary>
			/// Gets the <c>ShaderProgram</c> instance to be used for given shader object.
			/// </summary>
			/// <returns>The shader program instance.</returns>
			public ShaderProgram GetShaderProgram ()
			{
				// Part of the sprite renderer interface, through which the renderer gets the
				// program to draw with.
				return m_shader_program;
			}

			/// <summary>
			/// Sets the model-view-projection matrix parameter.
			/// </summary>
			/// <param name="value">New value.</param>
			public void SetMVP (ref Matrix4 value)
			{
				// Slot 0, bound to MVP in the constructor.
				m_shader_program.SetUniformValue (0, ref value);
			}

			/// <summary>
			/// Sets the color parameter.
			/// </summary>
			/// <param name="value">New value.</param>
			public void SetColor (ref Vector4 value)
			{
				// Slot 1, bound to Color.
				m_shader_program.SetUniformValue (1, ref value);
			}

			/// <summary>
			/// Sets the UV coordinate transformation parameter.
			/// </summary>
			/// <param name="value">New value.</param>
			public void SetUVTransform (ref Vector4 value)
			{
				// Slot 2, bound to UVTransform.
				m_shader_program.SetUniformValue (2, ref value);
			}
			
			public void SetShake (float value)
			{
				// Slot 3, bound to Shake; Main sets it to thunder/4 or 0 each frame.
				m_shader_program.SetUniformValue (3, value);
			}
			public void SetFish (int value)
			{
				// Slot 4, bound to Fish; the constructor sets it to 0.
				m_shader_program.SetUniformValue (4, value);
			}
			#endregion
		}
	}
}
