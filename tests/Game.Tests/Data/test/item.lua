-- A script bound to an object: logs its life cycle into the global log.
function start(self, p) log[#log + 1] = 'start ' .. p.tag frames = 0 end
function restart(self, p) log[#log + 1] = 'restart ' .. p.tag end
function update(self) frames = frames + 1 end
function ondestroy(self) log[#log + 1] = 'ondestroy' end
function onAnimEvent(self, s) log[#log + 1] = 'anim ' .. s end
