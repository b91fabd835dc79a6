-- The game's Lua entry, loaded by Race.Launcher as app.AppMain, in its plainest working form:
-- the globals the C# side calls at start and after, each logging what it is handed. The game's
-- own scripts are not part of the fragment. Loading returns nothing, so the Launcher opens
-- LuaErrorView.
local log = LuaInterface.LuaUtil.Log

-- Update counts the frames it is called on.
CommonService = { frames = 0 }

-- Read by the Launcher right after Init: true would skip the intro video.
AIMain = { isOpen = false }

-- Launcher, once this file is loaded: the channel SDK component, nil on a channel with none.
function CommonService.Init(sdk)
	log('CommonService.Init sdk=' .. tostring(sdk))
end

-- Launcher, after the logos and the unpacking: the scene named in its inspector.
function CommonService.Start(scene)
	log('CommonService.Start scene=' .. scene)
end

function CommonService.Update()
	CommonService.frames = CommonService.frames + 1
	if CommonService.frames == 1 then
		log('CommonService.Update: first frame')
	end
end

function CommonService.FixedUpdate()
end

-- Launcher, when its object goes (a restart).
function CommonService.OnDestroy()
	log('CommonService.OnDestroy after ' .. CommonService.frames .. ' frames')
end

function CommonService.OnApplicationFocus(focus)
	log('CommonService.OnApplicationFocus ' .. tostring(focus) .. ' at frame ' .. CommonService.frames)
end

function CommonService.OnApplicationPause(pause)
	log('CommonService.OnApplicationPause ' .. tostring(pause) .. ' at frame ' .. CommonService.frames)
end

-- GameManager, when a scene change opens its loading view (a Transform).
function CommonService.onOpenSceneLoadingView(view)
	log('CommonService.onOpenSceneLoadingView')
end

-- LuaErrorView, with the first Lua error after a scene change; the game shows it in its UI.
function CommonService.onLuaError(msg)
	log('CommonService.onLuaError ' .. msg)
end

-- GameManager: the tip its loading view shows.
function getLoadingTips()
	return '小提示：載入中'
end

-- The Launcher broadcasts this on pause; the game would schedule its local notifications here.
Race.JWBroadcasrManager.GetInstance():addListener('pushLocalNotificationBroadcast', function(data)
	log('pushLocalNotificationBroadcast: no notifications to schedule')
end)
